/*
 * Rolls stored metric totals up into pyramid overview values at three levels: one namespace, one
 * system, or a whole code model. Each higher overload calls the one below for every child and adds
 * up the integer counts, so a model total is the sum of its systems, and each system total is the
 * sum of its namespaces. The average hierarchy height is not summed. At each level it is the
 * summed height of root classes divided by the summed count of root classes across every namespace
 * covered, which gives a weighted average.
 */
using System.Linq;
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.PyramidalOverview
{
	public static class PyramidalOverviewHelper
	{
		public static PyramidalOverviewValues GetPyramidalOverviewValues(INamespaceDefinition namespaceDefinition)
		{
			var pyramidalOverviewValues = new PyramidalOverviewValues();

			pyramidalOverviewValues.CyclomaticComplexity = namespaceDefinition.Totals.TotalComplexityOfNamespace;
			pyramidalOverviewValues.NumberOfStatements = namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace;
			pyramidalOverviewValues.NumberOfMethods = namespaceDefinition.Totals.TotalNumberOfMethods;
			pyramidalOverviewValues.NumberOfTypes = namespaceDefinition.Totals.TotalNumberOfTypes;
			// One is added per namespace, so a namespace whose total is 0 reports 1 package, and a
			// system made of three such namespaces reports 3.
			pyramidalOverviewValues.NumberOfPackages = namespaceDefinition.Totals.TotalNumberOfNamespaces + 1;
			pyramidalOverviewValues.NumberOfChildren = namespaceDefinition.Totals.TotalNumberOfDirectChildren;
			pyramidalOverviewValues.NumberOfClasses = namespaceDefinition.Totals.TotalNumberOfClasses;
			// This is float division, so a namespace with no root classes yields NaN or Infinity
			// rather than throwing.
			pyramidalOverviewValues.AverageHierarchyHeight = (float)namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses / (float)namespaceDefinition.Totals.TotalNumberOfRootClasses;
			pyramidalOverviewValues.NumberofOperationCalls = namespaceDefinition.Metrics.NumberofOperationCalls;

			return pyramidalOverviewValues;
		}

		public static PyramidalOverviewValues GetPyramidalOverviewValues(ISystemDefinition systemDefinition)
		{
			var pyramidalOverviewValues = new PyramidalOverviewValues();

			foreach (var namespaceDefinition in systemDefinition.Namespaces)
			{
				var namespaceValues = PyramidalOverviewHelper.GetPyramidalOverviewValues(namespaceDefinition);
				pyramidalOverviewValues.CyclomaticComplexity += namespaceValues.CyclomaticComplexity;
				pyramidalOverviewValues.NumberOfStatements += namespaceValues.NumberOfStatements;
				pyramidalOverviewValues.NumberOfMethods += namespaceValues.NumberOfMethods;
				pyramidalOverviewValues.NumberOfTypes += namespaceValues.NumberOfTypes;
				pyramidalOverviewValues.NumberOfPackages += namespaceValues.NumberOfPackages;
				pyramidalOverviewValues.NumberOfChildren += namespaceValues.NumberOfChildren;
				pyramidalOverviewValues.NumberOfClasses += namespaceValues.NumberOfClasses;
				pyramidalOverviewValues.NumberofOperationCalls += namespaceValues.NumberofOperationCalls;
			}
			// This is recomputed from raw sums, not averaged from the per-namespace results:
			// heights of 6 over 3 root classes and 1 over 1 give 7/4 = 1.75, not the 1.5 that an
			// average of averages would give.
			pyramidalOverviewValues.AverageHierarchyHeight = (float)systemDefinition.Namespaces.Sum(n => n.Totals.TotalSumOfHeightOfInheritanceOfRootClasses) / (float)systemDefinition.Namespaces.Sum(n => n.Totals.TotalNumberOfRootClasses);

			return pyramidalOverviewValues;
		}

		public static PyramidalOverviewValues GetPyramidalOverviewValues(ICodeModel codeModel)
		{
			var pyramidalOverviewValues = new PyramidalOverviewValues();

			foreach (var systemDefinition in codeModel.Systems)
			{
				var systemValues = PyramidalOverviewHelper.GetPyramidalOverviewValues(systemDefinition);
				pyramidalOverviewValues.CyclomaticComplexity += systemValues.CyclomaticComplexity;
				pyramidalOverviewValues.NumberOfStatements += systemValues.NumberOfStatements;
				pyramidalOverviewValues.NumberOfMethods += systemValues.NumberOfMethods;
				pyramidalOverviewValues.NumberOfTypes += systemValues.NumberOfTypes;
				pyramidalOverviewValues.NumberOfPackages += systemValues.NumberOfPackages;
				pyramidalOverviewValues.NumberOfChildren += systemValues.NumberOfChildren;
				pyramidalOverviewValues.NumberOfClasses += systemValues.NumberOfClasses;
				pyramidalOverviewValues.NumberofOperationCalls += systemValues.NumberofOperationCalls;
			}
			// Flattens every namespace of every system, so the average is weighted across the
			// whole model in the same way.
			pyramidalOverviewValues.AverageHierarchyHeight = (float)codeModel.Systems.SelectMany(s => s.Namespaces).Sum(n => n.Totals.TotalSumOfHeightOfInheritanceOfRootClasses) / (float)codeModel.Systems.SelectMany(s => s.Namespaces).Sum(n => n.Totals.TotalNumberOfRootClasses);

			return pyramidalOverviewValues;
		}
	}
}
