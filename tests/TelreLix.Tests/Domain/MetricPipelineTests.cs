/*
 * Builds a small model by hand and runs the three metric visitors over it in turn: calculation of
 * totals, transfer of values into metric entries, and disharmony detection with explicit
 * thresholds. Classes and methods come in pairs, one that meets a disharmony rule and one that
 * just misses it, so the assertions check both sides of each boundary.
 */
using TelreLix.Domain.CalculatedMetrics;
using TelreLix.Domain.CodeModel.Config;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel.Utility;
using TelreLix.Domain.CodeModel.Visitor;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.MetricProfile;
using Xunit;

namespace TelreLix.Tests.Domain
{
    [Collection("CodeModel")]
    public class MetricPipelineTests
    {
        /// <summary>
        /// Adds a public method named M plus the type's current method count, which keeps names
        /// unique within a type. Lines and accessed variables go in as metric values, while
        /// complexity and nesting go in as properties.
        /// </summary>
        private static MethodDefinition AddMethod(TypeDefinition type, int linesOfCode, int complexity, int nesting, int accessedVariables)
        {
            var method = new MethodDefinition { Name = "M" + type.Methods.Count, Visibility = MemberVisibility.Public, CyclomaticComplexity = complexity, MaximumNesting = nesting };
            method.SetMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE, linesOfCode);
            method.SetMetricValue(TelreLixDefinitions.METHOD_NUMBER_OF_ACCESSED_VARIABLES, accessedVariables);
            type.AddMethodDefinition(method);
            return method;
        }

        /// <summary>
        /// Makes a class under the namespace, registers it as derived from the given base, and
        /// gives it the requested number of public fields typed as that base class.
        /// </summary>
        private static TypeDefinition AddClass(NamespaceDefinition ns, string name, ITypeDefinition baseClass, int publicFields)
        {
            var type = new TypeDefinition(name) { Type = TypeType.Class, FullQualifiedName = ns.FullQualifiedName + "." + name };
            baseClass.AddDerivedType(type);
            for (int i = 0; i < publicFields; i++)
            {
                type.AddFieldDefinitionWithTypeDependency(new FieldDefinition { Name = "f" + i, Type = baseClass, Visibility = MemberVisibility.Public });
            }
            ns.AddTypeDefinition(type);
            return type;
        }

        [Fact]
        public void PipelineGivesTotalsTransfersMetricsAndFindsDisharmonies()
        {
            MetricDefinitionFactory.GetFactory().ClearFactory();
            new MetricDefinitions();
            var model = new CodeModel();
            var system = new SystemDefinition(model) { Name = "S" };
            model.AddSystemDefinition(system);
            var outer = new NamespaceDefinition { Name = "A", FullQualifiedName = "A" };
            var inner = new NamespaceDefinition { Name = "B", FullQualifiedName = "A.B" };
            system.AddNamespace(outer);
            outer.AddNameSpaceDefinition(inner);
            // A stub Object type serves as the base of the root classes.
            var objectType = new TypeDefinition("Object") { FullQualifiedName = "System.Object", IsStub = true };

            TypeDefinition brain = AddClass(outer, "Brain", objectType, 0);
            MethodDefinition brainMethod = AddMethod(brain, 66, 3, 5, 13);
            MethodDefinition almostBrain = AddMethod(brain, 65, 4, 5, 13);
            TypeDefinition sub = AddClass(outer, "Sub", brain, 0);
            MethodDefinition flatMethod = AddMethod(sub, 100, 9, 4, 13);
            TypeDefinition data = AddClass(inner, "Data", objectType, 5);
            TypeDefinition almostData = AddClass(inner, "AlmostData", objectType, 4);
            inner.AddTypeDefinition(new TypeDefinition("I") { Type = TypeType.Interface, FullQualifiedName = "A.B.I" });

            // The visitors run in this order: totals first, then the transfer, then the disharmony
            // checks.
            new CalculateMetricsVisitor().Visit(model);
            new TransferMetricsVisitor().Visit(model);
            new DisharmonyVisitor(new DisharmonyConfig { ClassHighThreshold = 130, CyclomaticComplexityPerMethodHigh = 3f, Few = 4, Serveral = 5, Many = 12, High = 122 }).Visit(model);

            // totals: the outer namespace holds the inner one
            Assert.Equal(4, outer.Totals.TotalNumberOfClasses);
            Assert.Equal(3, outer.Totals.TotalNumberOfMethods);
            // Brain, Data and AlmostData derive from the Object stub and count as roots, while Sub
            // derives from Brain.
            Assert.Equal(3, outer.Totals.TotalNumberOfRootClasses);
            // Only Brain has a subclass, so the heights add up to 1 + 0 + 0 = 1.
            Assert.Equal(1, outer.Totals.TotalSumOfHeightOfInheritanceOfRootClasses);
            Assert.Equal(1, inner.Totals.TotalNumberOfInterfaces);
            Assert.Equal(4, system.TotalNumberOfClasses);
            Assert.Equal(3, system.Totals.TotalNumberOfMethods);
            // The complexity total covers the three methods: 3 + 4 + 9 = 16.
            Assert.Equal(16, system.Totals.TotalComplexity);
            Assert.Equal(16, model.Totals.TotalComplexityOfCodeModel);

            // transferred values
            Assert.Equal(4, system.GetFloatMetricValue("TNOC"));
            Assert.Equal(3, outer.GetFloatMetricValue("TNORC"));
            Assert.Equal(7, brain.GetFloatMetricValue("WMC"));
            Assert.Equal(3.5f, brain.GetFloatMetricValue("AMW"));
            // Brain's LOC is the sum of its methods' lines: 66 + 65 = 131.
            Assert.Equal(131, brain.GetFloatMetricValue("LOC"));
            Assert.Equal(3, brainMethod.GetFloatMetricValue("CC"));
            Assert.Equal(16, model.GetFloatMetricValue("TC"));

            // disharmonies
            Assert.True(DisharmonyUtility.IsBrainMethod(brainMethod));
            // almostBrain differs from brainMethod by one line (65 against 66) and by higher
            // complexity (4 against 3).
            Assert.False(DisharmonyUtility.IsBrainMethod(almostBrain));
            // flatMethod has more lines and more complexity than brainMethod, but its nesting is 4
            // against 5.
            Assert.False(DisharmonyUtility.IsBrainMethod(flatMethod));
            Assert.Equal(1, brain.GetFloatMetricValue("NOBM"));
            Assert.True(DisharmonyUtility.HasBrainMethods(brain));
            // Sub's only method is flatMethod.
            Assert.False(DisharmonyUtility.HasBrainMethods(sub));
            Assert.True(DisharmonyUtility.IsDataClass(data));
            // Data has five public fields and AlmostData four, while Brain has none.
            Assert.False(DisharmonyUtility.IsDataClass(almostData));
            Assert.False(DisharmonyUtility.IsDataClass(brain));
            Assert.True(DisharmonyUtility.HasMethodDisharmony(brain));
        }
    }
}
