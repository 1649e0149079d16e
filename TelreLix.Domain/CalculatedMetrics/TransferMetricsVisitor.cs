/*
 * Copies metric values that have already been computed on each element of a code model into that
 * element's keyed metric store. It walks the model as a visitor, going from the code model to
 * systems, namespaces, nested namespaces, types and methods. Each Visit method first sends the
 * visitor down to its children and only then writes its own values, so every nested element has
 * been handled before its parent's values are set. Values come from each element's Metrics or
 * Totals object, or from properties on the element itself, and are stored under short string keys
 * through SetMetricValue. The visitor holds no instance state; the logger is static.
 */
using System;
using log4net;
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.Model;

namespace TelreLix.Domain.CalculatedMetrics
{
    public class TransferMetricsVisitor : AbstractCodeModelVisitor
    {
        /// <summary>
        /// Logger, logs information about the class.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TransferMetricsVisitor));

        /// <summary>
        /// Entry point for a whole model: visits every system, then stores the model-wide
        /// complexity total under "TC".
        /// </summary>
        public override void Visit(ICodeModel codemodel)
        {
            // Timestamps are taken only when debug logging is on, so DateTime.Now and the message
            // building cost nothing otherwise. The start time is only logged and is not used to
            // compute a duration.
            if (LOGGER.IsDebugEnabled)
            {
                DateTime startTime = DateTime.Now;
                LOGGER.Debug("Transfer metrics for CodeModel, start time is" + startTime.ToString());
            }

            foreach (ISystemDefinition systemDefinition in codemodel.Systems)
            {
                systemDefinition.Accept(this);
            }

            // This is written after the systems loop, so every system's values are already set
            // when the model's own value is stored. The key "TC" is reused at system level with a
            // different source value.
            codemodel.SetMetricValue("TC", codemodel.Totals.TotalComplexityOfCodeModel);

            if (LOGGER.IsDebugEnabled)
            {
                DateTime endTime = DateTime.Now;
                LOGGER.Debug("Calculating metrics for CodeModel finished, end time is" + endTime.ToString());
            }
        }

        /// <summary>
        /// Visits every top-level namespace of the system, then stores ten system values.
        /// Statement, method and complexity counts come from Totals, while the type and namespace
        /// counts are read directly from the system definition.
        /// </summary>
        public override void Visit(ISystemDefinition systemDefinition)
        {
            if (LOGGER.IsDebugEnabled)
            {
                DateTime startTime = DateTime.Now;
                LOGGER.Debug("Transfering metrics for System, start time is" + startTime.ToString());
            }

            foreach (NamespaceDefinition namespaceDefinition in systemDefinition.Namespaces)
            {
                namespaceDefinition.Accept(this);
            }

            // These keys match those written for namespaces (TNOS, TNOM, TNOT and so on). The same
            // key name therefore holds a system-wide figure on a system and a per-namespace figure
            // on a namespace.
            systemDefinition.SetMetricValue("TNOS", systemDefinition.Totals.TotalNumberOfStatements);
            systemDefinition.SetMetricValue("TNOM", systemDefinition.Totals.TotalNumberOfMethods);
            systemDefinition.SetMetricValue("TNOT", systemDefinition.TotalNumberOfTypes);
            systemDefinition.SetMetricValue("TNON", systemDefinition.TotalNumberOfNamespaces);
            systemDefinition.SetMetricValue("TNOC", systemDefinition.TotalNumberOfClasses);
            systemDefinition.SetMetricValue("TNOI", systemDefinition.TotalNumberOfInterfaces);
            systemDefinition.SetMetricValue("TNOD", systemDefinition.TotalNumberOfDelegates);
            systemDefinition.SetMetricValue("TNOE", systemDefinition.TotalNumberOfEnums);
            systemDefinition.SetMetricValue("TNOST", systemDefinition.TotalNumberOfStructs);
            systemDefinition.SetMetricValue("TC", systemDefinition.Totals.TotalComplexity);

            if (LOGGER.IsDebugEnabled)
            {
                DateTime endTime = DateTime.Now;
                LOGGER.Debug("Transfering metrics for System finished, end time is" + endTime.ToString());
            }
        }

        /// <summary>
        /// Handles one namespace: its types first, then its nested namespaces through this same
        /// method. The recursion covers the whole namespace subtree before this namespace's own
        /// values are written.
        /// </summary>
        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            LOGGER.Debug("Transfering metrics for namespace " + namespaceDefinition.FullQualifiedName);
            foreach (TypeDefinition typeDefinition in namespaceDefinition.Types)
            {
                typeDefinition.Accept(this);
            }

            foreach (NamespaceDefinition def in namespaceDefinition.NestedNamespaces)
            {
                def.Accept(this);
            }

            // Keys without a T prefix take per-namespace values from Metrics, while the T-prefixed
            // keys further down take accumulated values from Totals. For example, NOS holds this
            // namespace's statements and TNOS holds the total.
            namespaceDefinition.SetMetricValue("CON", namespaceDefinition.Metrics.ComplexityOfNamespace);
            namespaceDefinition.SetMetricValue("NOC", namespaceDefinition.Metrics.NumberOfClasses);
            namespaceDefinition.SetMetricValue("NOD", namespaceDefinition.Metrics.NumberOfDelegates);
            namespaceDefinition.SetMetricValue("NON", namespaceDefinition.Metrics.NumberOfNamespaces);
            namespaceDefinition.SetMetricValue("NODC", namespaceDefinition.Metrics.NumberOfDirectChildren);
            namespaceDefinition.SetMetricValue("NOE", namespaceDefinition.Metrics.NumberOfEnums);
            namespaceDefinition.SetMetricValue("NOI", namespaceDefinition.Metrics.NumberOfInterfaces);
            namespaceDefinition.SetMetricValue("NOM", namespaceDefinition.Metrics.NumberOfMethods);
            namespaceDefinition.SetMetricValue("NOOC", namespaceDefinition.Metrics.NumberofOperationCalls);
            namespaceDefinition.SetMetricValue("NORC", namespaceDefinition.Metrics.NumberOfRootClasses);
            namespaceDefinition.SetMetricValue("NOS", namespaceDefinition.Metrics.NumberOfStatementsInNamespace);
            namespaceDefinition.SetMetricValue("NOST", namespaceDefinition.Metrics.NumberOfStructs);
            namespaceDefinition.SetMetricValue("NOT", namespaceDefinition.Metrics.NumberOfTypes);
            namespaceDefinition.SetMetricValue("TNOS", namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace);
            namespaceDefinition.SetMetricValue("TCON", namespaceDefinition.Totals.TotalComplexityOfNamespace);
            namespaceDefinition.SetMetricValue("TNOT", namespaceDefinition.Totals.TotalNumberOfTypes);
            namespaceDefinition.SetMetricValue("TNOM", namespaceDefinition.Totals.TotalNumberOfMethods);
            namespaceDefinition.SetMetricValue("TNON", namespaceDefinition.Totals.TotalNumberOfNamespaces);
            namespaceDefinition.SetMetricValue("TNOC", namespaceDefinition.Totals.TotalNumberOfClasses);
            namespaceDefinition.SetMetricValue("TNOI", namespaceDefinition.Totals.TotalNumberOfInterfaces);
            namespaceDefinition.SetMetricValue("TNOD", namespaceDefinition.Totals.TotalNumberOfDelegates);
            namespaceDefinition.SetMetricValue("TNOE", namespaceDefinition.Totals.TotalNumberOfEnums);
            namespaceDefinition.SetMetricValue("TNOST", namespaceDefinition.Totals.TotalNumberOfStructs);
            namespaceDefinition.SetMetricValue("TNODC", namespaceDefinition.Totals.TotalNumberOfDirectChildren);
            namespaceDefinition.SetMetricValue("TNORC", namespaceDefinition.Totals.TotalNumberOfRootClasses);
            namespaceDefinition.SetMetricValue("TSOHOIORC", namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses);
        }

        /// <summary>
        /// Visits the type's methods, then stores its per-type values. Nested types are not
        /// descended into here, so only the methods in Methods receive method-level values through
        /// this path.
        /// </summary>
        public override void Visit(ITypeDefinition classDefinition)
        {
            LOGGER.Debug("Transfering metrics for " + classDefinition.FullQualifiedName);
            foreach (var method in classDefinition.Methods)
            {
                method.Accept(this);
            }

            classDefinition.SetMetricValue("AMW", classDefinition.Metrics.AverageMethodWeight);
            classDefinition.SetMetricValue("BC", classDefinition.Metrics.BranchCoverage);
            classDefinition.SetMetricValue("CBO", classDefinition.Metrics.CouplingBetweenObjectClasses);
            classDefinition.SetMetricValue("DIT", classDefinition.Metrics.DepthOfInheritanceTree);
            classDefinition.SetMetricValue("HIT", classDefinition.Metrics.HeightOfInheritanceTree);
            classDefinition.SetMetricValue("LC", classDefinition.Metrics.LineCoverage);
            classDefinition.SetMetricValue("NCLOC", classDefinition.Metrics.NonCommentingLinesOfCode);
            classDefinition.SetMetricValue("NOAM", classDefinition.Metrics.NumberOfAccessorMethods);
            classDefinition.SetMetricValue("NOC", classDefinition.Metrics.NumberOfChildren);
            // At type level "NOS" is filled from the IL statement count. At method level the same
            // key holds NumberOfStatements, and at namespace level it holds
            // NumberOfStatementsInNamespace.
            classDefinition.SetMetricValue("NOS", classDefinition.Metrics.NumberOfILStatements);
            // The duplication keys are NODUPLEX and NODUPLIN here but NODUPLE and NODUPLI for
            // methods, so anyone reading these values must use the key for the element's level.
            classDefinition.SetMetricValue("NODUPLEX", classDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally);
            classDefinition.SetMetricValue("NODUPLIN", classDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally);
            classDefinition.SetMetricValue("NOM", classDefinition.Metrics.NumberOfMethods);
            classDefinition.SetMetricValue("NOMA", classDefinition.Metrics.NumberOfMethodsAdded);
            classDefinition.SetMetricValue("NOOC", classDefinition.Metrics.NumberofOperationCalls);
            classDefinition.SetMetricValue("NOPRA", classDefinition.Metrics.NumberOfPrivateAttributes);
            classDefinition.SetMetricValue("NOPAM", classDefinition.Metrics.NumberOfPublicAccessorMethods);
            classDefinition.SetMetricValue("NOPA", classDefinition.Metrics.NumberOfPublicAttributes);
            classDefinition.SetMetricValue("NOPM", classDefinition.Metrics.NumberOfPublicMethods);
            classDefinition.SetMetricValue("TCC", classDefinition.Metrics.TightClassCohesion);
            classDefinition.SetMetricValue("WOC", classDefinition.Metrics.WeightOfClass);
            classDefinition.SetMetricValue("WMC", classDefinition.Metrics.WeightedMethodCount);
            classDefinition.SetMetricValue("WNOC", classDefinition.Metrics.WeightNumberOfConditionals);
            classDefinition.SetMetricValue("WNOS", classDefinition.Metrics.WeigthedNumberOfStatements);

        }

        /// <summary>
        /// Leaf of the walk: no children are visited, so this only stores thirteen values, twelve
        /// read from the method's Metrics and one constant.
        /// </summary>
        public override void Visit(IMethodDefinition methodDefinition)
        {
            methodDefinition.SetMetricValue("BC", methodDefinition.Metrics.BranchCoverage);
            methodDefinition.SetMetricValue("CC", methodDefinition.Metrics.CyclomaticComplexity);
            // FANIN is written as the constant 0 rather than read from Metrics, so every method
            // gets 0 under this key whatever the model holds.
            methodDefinition.SetMetricValue("FANIN", 0);
            methodDefinition.SetMetricValue("FANOUT", methodDefinition.Metrics.FanOut);
            methodDefinition.SetMetricValue("LC", methodDefinition.Metrics.LineCoverage);
            methodDefinition.SetMetricValue("MN", methodDefinition.Metrics.MaximumNesting);
            methodDefinition.SetMetricValue("MC", methodDefinition.Metrics.MethodCoupling);
            methodDefinition.SetMetricValue("NOB", methodDefinition.Metrics.NumberOfBlocks);
            methodDefinition.SetMetricValue("NOCOND", methodDefinition.Metrics.NumberOfConditionals);
            methodDefinition.SetMetricValue("NODUPLE", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally);
            methodDefinition.SetMetricValue("NODUPLI", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally);
            methodDefinition.SetMetricValue("NOOC", methodDefinition.Metrics.NumberofOperationCalls);
            methodDefinition.SetMetricValue("NOS", methodDefinition.Metrics.NumberOfStatements);
        }
    }
}
