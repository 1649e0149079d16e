/*
 * Builds namespaces with preset totals and checks that the pyramidal overview values for one
 * system and for the whole model both aggregate over all of its namespaces.
 */
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Control.PyramidalOverview;
using Xunit;

namespace TelreLix.Tests.PyramidalOverview
{
    [Collection("CodeModel")]
    public class PyramidalOverviewHelperTests
    {
        /// <summary>
        /// Sets only the three totals the overview reads from; everything else stays at its
        /// default.
        /// </summary>
        private static NamespaceDefinition Namespace(int rootClasses, int sumOfHeights, int methods)
        {
            var namespaceDefinition = new NamespaceDefinition();
            namespaceDefinition.Totals.TotalNumberOfRootClasses = rootClasses;
            namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses = sumOfHeights;
            namespaceDefinition.Totals.TotalNumberOfMethods = methods;
            return namespaceDefinition;
        }

        [Fact]
        public void SystemAndModelValuesAggregateAllNamespaces()
        {
            var model = new CodeModel();
            var system = new SystemDefinition(model);
            model.AddSystemDefinition(system);
            system.AddNamespace(Namespace(2, 6, 10));
            system.AddNamespace(Namespace(1, 1, 5));

            // The casts select the system overload and the model overload of the helper.
            PyramidalOverviewValues systemValues = PyramidalOverviewHelper.GetPyramidalOverviewValues((ISystemDefinition)system);
            PyramidalOverviewValues modelValues = PyramidalOverviewHelper.GetPyramidalOverviewValues((ICodeModel)model);

            // Methods add up to 10 + 5 = 15. Average height is the summed heights over the summed
            // root classes, (6 + 1) / (2 + 1) = 7/3, not the mean of the per-namespace averages 3
            // and 1, which would give 2.
            Assert.Equal(15, systemValues.NumberOfMethods);
            Assert.Equal(7f / 3f, (float)systemValues.AverageHierarchyHeight);
            Assert.Equal(15, modelValues.NumberOfMethods);
            Assert.Equal(7f / 3f, (float)modelValues.AverageHierarchyHeight);
        }
    }
}
