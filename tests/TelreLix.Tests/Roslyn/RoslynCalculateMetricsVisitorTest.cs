/*
 * Checks that the Roslyn metrics visitor keeps the fractional part of the average method weight,
 * both in the type's metrics and in its stored AMW metric value.
 */
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.MetricProfile;
using TelreLix.Service.AstWalker.Roslyn.Visitor;
using Xunit;

namespace TelreLix.Tests.Roslyn
{
    [Collection("CodeModel")]
    public class RoslynCalculateMetricsVisitorTest
    {
        [Fact]
        public void Visit_KeepsTheFractionOfTheAverageMethodWeight()
        {
            // Resets the shared metric definition factory and then constructs MetricDefinitions,
            // which this test relies on to register the definitions looked up by abbreviation.
            MetricDefinitionFactory.GetFactory().ClearFactory();
            new MetricDefinitions();
            var type = new TypeDefinition { Name = "T", FullQualifiedName = "T" };
            type.AddMethodDefinition(new MethodDefinition { Name = "A", CyclomaticComplexity = 1 });
            type.AddMethodDefinition(new MethodDefinition { Name = "B", CyclomaticComplexity = 2 });

            new RoslynCalculateMetricsVisitor().Visit(type);

            // Cyclomatic complexities 1 and 2 average to (1 + 2) / 2 = 1.5; integer division would
            // give 1.
            Assert.Equal(1.5f, type.Metrics.AverageMethodWeight);
            Assert.Equal(1.5f, type.GetFloatMetricValue("AMW"));
        }
    }
}
