/*
 * Walks a code model top down as a visitor, passing each system, namespace, type and method to
 * Accept with this visitor and reading the child's figures after that call returns. Types publish
 * their metrics under short keys, derive a method count, an average method weight and a root-class
 * flag, and are tested as data classes. Namespaces sum their own types into Metrics, copy Metrics
 * into Totals, then add each nested namespace's Totals. Systems and the code model add up
 * namespace and system figures. Every parent reads a child's values only after the child's Accept
 * call, so that order must be kept.
 */
using log4net;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Text;

namespace TelreLix.Service.AstWalker.Roslyn.Visitor
{
    public class RoslynCalculateMetricsVisitor : AbstractCodeModelVisitor
    {
        /// <summary>
        /// A single static logger is shared by all visits. Debug lines mark the start and end of
        /// each level, and info lines print per-namespace and per-type summaries.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger
           (typeof(RoslynCalculateMetricsVisitor));

        public override void Visit(ICodeModel codemodel)
        {
            // The guard skips reading the clock and building the message when debug logging is
            // off.
            if (LOGGER.IsDebugEnabled)
            {
                DateTime dateTime = DateTime.Now;
                LOGGER.Debug("Calculating metrics for CodeModel, start time is" + dateTime.ToString());
            }

            // Each system is visited before its complexity is read, so the value added reflects
            // that visit.
            foreach (ISystemDefinition system in codemodel.Systems)
            {
                system.Accept(this);

                // This is an addition, not an assignment, so the code-model total must start at
                // zero. Visiting the same model a second time adds every system again.
                codemodel.Totals.TotalComplexityOfCodeModel += system.TotalComplexity;
            }

            if (LOGGER.IsDebugEnabled)
            {
                DateTime dateTime = DateTime.Now;
                LOGGER.Debug("Calculating metrics for CodeModel finished, end time is" + dateTime.ToString());
            }
        }
        public override void Visit(ISystemDefinition systemDefinition)
        {
            if (LOGGER.IsDebugEnabled)
            {
                DateTime dateTime = DateTime.Now;
                LOGGER.Debug("Calculating metrics for System, start time is" + dateTime.ToString());
            }

            // Every counter in this loop is accumulated with +=. For example, namespaces with
            // complexity 3 and 5 add 8 to whatever the system already held.
            foreach (NamespaceDefinition namespaceDefinition in
                systemDefinition.Namespaces)
            {
                namespaceDefinition.Accept(this);

                systemDefinition.Totals.TotalComplexity += namespaceDefinition
                    .TotalComplexityOfNamespace;

                systemDefinition.Totals.TotalNumberOfStatements += namespaceDefinition
                    .TotalNumberOfStatementsInNamespace;

                systemDefinition.Totals.TotalNumberOfMethods
                    += namespaceDefinition.TotalNumberOfMethods;

                systemDefinition.TotalNumberOfTypes += namespaceDefinition
                    .TotalNumberOfTypes;

                systemDefinition.TotalNumberOfNamespaces += namespaceDefinition
                    .TotalNumberOfNamespaces;

                systemDefinition.TotalNumberOfClasses += namespaceDefinition
                    .TotalNumberOfClasses;

                systemDefinition.TotalNumberOfInterfaces += namespaceDefinition
                    .TotalNumberOfInterfaces;

                systemDefinition.TotalNumberOfDelegates += namespaceDefinition
                    .TotalNumberOfDelegates;

                systemDefinition.TotalNumberOfEnums += namespaceDefinition
                    .TotalNumberOfEnums;

                systemDefinition.TotalNumberOfStructs += namespaceDefinition
                    .TotalNumberOfStructs;
            }

            if (LOGGER.IsDebugEnabled)
            {
                DateTime dateTime = DateTime.Now;
                LOGGER.Debug("Calculating metrics for System finished, end time is" + dateTime.ToString
                ());
            }
        }

        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            // This debug line has no IsDebugEnabled guard, so its message string is built on every
            // call.
            LOGGER.Debug("Calculating metrics for namespace "
                + namespaceDefinition.FullQualifiedName);

            // First pass: only types declared directly in this namespace are visited and summed
            // into Metrics. Nested namespaces are handled in the second pass below.
            foreach (TypeDefinition typeDefinition in namespaceDefinition.Types)
            {
                typeDefinition.Accept(this);

                // Each figure is read from the type after its Accept call has returned.
                namespaceDefinition.Metrics.NumberOfStatementsInNamespace += typeDefinition
                    .NumberOfILStatements;

                namespaceDefinition.Metrics.ComplexityOfNamespace += typeDefinition
                    .WeightedMethodCount;

                namespaceDefinition.Metrics.NumberOfMethods += typeDefinition
                    .NumberOfMethods;

                namespaceDefinition.Metrics.NumberOfDirectChildren +=
                    typeDefinition.NumberOfChildren;

                namespaceDefinition.Metrics.NumberofOperationCalls +=
                    typeDefinition.NumberofOperationCalls;

                // The type visit sets IsRootClass, so the flag is read after that visit. For
                // example, two root classes with heights 2 and 3 add 2 to the root-class count and
                // 5 to the height sum.
                if (typeDefinition.IsRootClass)
                {
                    namespaceDefinition.Metrics.NumberOfRootClasses++;

                    namespaceDefinition.Metrics.SumOfHeightOfInheritanceOfRootClasses
                        += typeDefinition.HeightOfInheritanceTree;
                }
            }

            // Totals are assigned, not added, from this namespace's own Metrics, which overwrites
            // any earlier Totals. This method never increments the type-kind and namespace counts
            // in Metrics, so they are copied as they already stand.
            namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace =
                namespaceDefinition.Metrics.NumberOfStatementsInNamespace;

            namespaceDefinition.Totals.TotalComplexityOfNamespace =
                namespaceDefinition.Metrics.ComplexityOfNamespace;

            namespaceDefinition.Totals.TotalNumberOfTypes = namespaceDefinition
                .Metrics.NumberOfTypes;

            namespaceDefinition.Totals.TotalNumberOfMethods = namespaceDefinition
                .Metrics.NumberOfMethods;

            namespaceDefinition.Totals.TotalNumberOfNamespaces = namespaceDefinition
                .Metrics.NumberOfNamespaces;

            namespaceDefinition.Totals.TotalNumberOfClasses = namespaceDefinition
                .Metrics.NumberOfClasses;

            namespaceDefinition.Totals.TotalNumberOfInterfaces = namespaceDefinition
                .Metrics.NumberOfInterfaces;

            namespaceDefinition.Totals.TotalNumberOfDelegates = namespaceDefinition
                .Metrics.NumberOfDelegates;

            namespaceDefinition.Totals.TotalNumberOfEnums = namespaceDefinition
                .Metrics.NumberOfEnums;

            namespaceDefinition.Totals.TotalNumberOfStructs = namespaceDefinition
                .Metrics.NumberOfStructs;

            namespaceDefinition.Totals.TotalNumberOfDirectChildren = namespaceDefinition
                .Metrics.NumberOfDirectChildren;

            namespaceDefinition.Totals.TotalNumberOfRootClasses = namespaceDefinition
                .Metrics.NumberOfRootClasses;

            namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses =
                namespaceDefinition.Metrics
                .SumOfHeightOfInheritanceOfRootClasses;

            // Second pass: each nested namespace is visited recursively, so its Totals already
            // include its own nested namespaces when added here. For example, A with 10 statements
            // holding A.B with 4, which holds A.B.C with 1, gives C 1, B 5 and A 15.
            foreach (NamespaceDefinition nestedNamespaceDefinition in
                namespaceDefinition.NestedNamespaces)
            {
                nestedNamespaceDefinition.Accept(this);

                namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfStatementsInNamespace;

                namespaceDefinition.Totals.TotalComplexityOfNamespace +=
                    nestedNamespaceDefinition.Totals.TotalComplexityOfNamespace;

                namespaceDefinition.Totals.TotalNumberOfMethods +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfMethods;

                namespaceDefinition.Totals.TotalNumberOfTypes +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfTypes;

                namespaceDefinition.Totals.TotalNumberOfNamespaces +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfNamespaces;

                namespaceDefinition.Totals.TotalNumberOfClasses +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfClasses;

                namespaceDefinition.Totals.TotalNumberOfInterfaces +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfInterfaces;

                namespaceDefinition.Totals.TotalNumberOfDelegates +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfDelegates;

                namespaceDefinition.Totals.TotalNumberOfEnums +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfEnums;

                namespaceDefinition.Totals.TotalNumberOfStructs +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfStructs;

                namespaceDefinition.Totals.TotalNumberOfDirectChildren +=
                    nestedNamespaceDefinition.Totals
                    .TotalNumberOfDirectChildren;

                // Operation calls are added to Metrics from a property on the nested namespace
                // itself. Because Metrics was copied into Totals before this loop, these additions
                // do not reach Totals.
                namespaceDefinition.Metrics.NumberofOperationCalls +=
                    nestedNamespaceDefinition.NumberofOperationCalls;

                namespaceDefinition.Totals.TotalNumberOfRootClasses +=
                    nestedNamespaceDefinition.Totals.TotalNumberOfRootClasses;

                namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses
                    +=
                    nestedNamespaceDefinition.Totals
                    .TotalSumOfHeightOfInheritanceOfRootClasses;
            }
            // The summary is built only when info logging is enabled. It prints the finished
            // Totals, which include all nested namespaces.
            if (LOGGER.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("Pyramidal overview " +
                    "of namespace '");

                sb.Append(namespaceDefinition.FullQualifiedName);
                sb.Append("': size [CYCLO = ");
                sb.Append(namespaceDefinition.Totals.
                    TotalComplexityOfNamespace);
                sb.Append("', LOC = ");
                sb.Append(namespaceDefinition.Totals.
                    TotalNumberOfStatementsInNamespace);
                sb.Append("', NOM = ");
                sb.Append(
                    namespaceDefinition.Totals.TotalNumberOfMethods);
                sb.Append("', NOT(ypes) = ");
                sb.Append(namespaceDefinition.
                    Totals.TotalNumberOfTypes);
                sb.Append("', NOC(lasses) = ");
                sb.Append(
                    namespaceDefinition.Totals.TotalNumberOfClasses);
                sb.Append("', NOP(=namespaces) = ");
                sb.Append(namespaceDefinition.Totals.
                    TotalNumberOfNamespaces);
                sb.Append("] coupling[TODO] inheritance [ " +
                    "TotalNumberOfRootClasses =");
                sb.Append(
                    namespaceDefinition.Totals.TotalNumberOfRootClasses);
                sb.Append("', TotalSumOfHitOfRootClasses" +
                    " = ");
                sb.Append(namespaceDefinition.Totals.
                    TotalSumOfHeightOfInheritanceOfRootClasses);
                sb.Append("]");

                LOGGER.Info(sb.ToString());
            }
        }

        public override void Visit(IMethodDefinition methodDefinition)
        {
            int methodCoupling = methodDefinition.Metrics.MethodCoupling;
        }

        public override void Visit(ITypeDefinition classDefinition)
        {
            LOGGER.Debug("Calculating metrics for "
                + classDefinition.FullQualifiedName);
            // All methods are visited before any of the type's own metrics are published.
            foreach (IMethodDefinition methodDefinition in
                classDefinition.Methods)
            {
                methodDefinition.Accept(this);
            }
            // These values are copied from Metrics exactly as they stand, since this visitor does
            // not compute them. Each one is published under its short key, from BC to WNOC.
            classDefinition.SetMetricValue("BC", classDefinition.Metrics
                .BranchCoverage);

            classDefinition.SetMetricValue("CBO", classDefinition.Metrics
                .CouplingBetweenObjectClasses);

            classDefinition.SetMetricValue("DIT", classDefinition.Metrics
                .DepthOfInheritanceTree);

            classDefinition.SetMetricValue("HIT", classDefinition.Metrics
                .HeightOfInheritanceTree);

            classDefinition.SetMetricValue("LC", classDefinition.Metrics
                .LineCoverage);

            classDefinition.SetMetricValue("NCLOC", classDefinition.Metrics
                .NonCommentingLinesOfCode);

            classDefinition.SetMetricValue("NOAM", classDefinition.Metrics
                .NumberOfAccessorMethods);

            classDefinition.SetMetricValue("NOC", classDefinition.Metrics
                .NumberOfChildren);

            classDefinition.SetMetricValue("NOS", classDefinition.Metrics
                .NumberOfILStatements);

            classDefinition.SetMetricValue("NOMA", classDefinition.Metrics
                .NumberOfMethodsAdded);

            classDefinition.SetMetricValue("NOOC", classDefinition.Metrics
                .NumberofOperationCalls);

            classDefinition.SetMetricValue("NOPRA", classDefinition.Metrics
                .NumberOfPrivateAttributes);

            classDefinition.SetMetricValue("NOPAM", classDefinition.Metrics
                .NumberOfPublicAccessorMethods);

            classDefinition.SetMetricValue("NOPA", classDefinition.Metrics
                .NumberOfPublicAttributes);

            classDefinition.SetMetricValue("NOPM", classDefinition.Metrics
                .NumberOfPublicMethods);

            classDefinition.SetMetricValue("WOC", classDefinition.Metrics
                .WeightOfClass);

            classDefinition.SetMetricValue("WMC", classDefinition.Metrics
                .WeightedMethodCount);

            classDefinition.SetMetricValue("WNOC", classDefinition.Metrics
                .WeightNumberOfConditionals);


            // NOM is recounted from the Methods collection and overwrites any stored value, so it
            // must be set before AMW is derived.
            classDefinition.Metrics.NumberOfMethods = classDefinition.Methods
                    .Count;

            int weightedMethodCount = classDefinition.Metrics
                    .WeigthedNumberOfStatements;

            weightedMethodCount = classDefinition.Metrics
                    .WeightedMethodCount;

            // AMW is WMC divided by NOM as a float, or 0 when the type has no methods. For
            // example, WMC 10 over 4 methods gives 2.5.
            classDefinition.Metrics.AverageMethodWeight =
                (classDefinition.Metrics
                        .NumberOfMethods != 0)
                    ? ((float)classDefinition.Metrics
                        .WeightedMethodCount / classDefinition.Metrics
                        .NumberOfMethods)
                    : 0;

            // AMW and NOM are published only after they are derived above, so the keys carry the
            // fresh values.
            classDefinition.SetMetricValue("AMW", classDefinition.Metrics
                .AverageMethodWeight);

            classDefinition.SetMetricValue("NOM", classDefinition.Metrics
                .NumberOfMethods);

            int couplingValue = classDefinition.Metrics
                    .CouplingBetweenObjectClasses;

            float weightOfClass = classDefinition.Metrics
                    .WeightOfClass;

            int weightNumberOfConditionals
                = classDefinition.Metrics.WeightNumberOfConditionals;

            // A class is marked as a root class when its base class is System.Object or a stub.
            // Non-classes and classes without a BaseClass are never marked. The flag is only ever
            // set to true here and is never cleared.
            if (classDefinition.IsClass
                && classDefinition.BaseClass != null
                && (classDefinition.BaseClass.FullQualifiedName
                            .Equals("System.Object")
                    || classDefinition.BaseClass.IsStub))
            {
                classDefinition.IsRootClass = true;
            }

            // This runs after every metric above is set, because the data-class test reads WOC,
            // the public attribute and accessor counts, and WMC.
            MeasureClassDisharmonies(classDefinition);

            // The per-type summary is built only when info logging is enabled, and it reports the
            // values as they stand after the disharmony check.
            if (LOGGER.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("Type '");
                sb.Append(classDefinition.FullQualifiedName);
                sb.Append("': [WMC = ");
                sb.Append(classDefinition.Metrics.WeightedMethodCount);
                sb.Append("', WNOS = ");
                sb.Append(classDefinition.Metrics.WeigthedNumberOfStatements);
                sb.Append("', CBO = ");
                sb.Append(classDefinition.Metrics.CouplingBetweenObjectClasses);
                sb.Append("', DIT = ");
                sb.Append(classDefinition.Metrics.DepthOfInheritanceTree);
                sb.Append("', WOC = ");
                sb.Append(classDefinition.Metrics.WeightOfClass);

                LOGGER.Info(sb.ToString());
            }
        }

        /// <summary>
        /// Sets IsDataClass for classes only, then logs a warning for any type whose flag is true.
        /// </summary>
        private static void MeasureClassDisharmonies(ITypeDefinition
            classDefinition)
        {
            if (classDefinition.IsClass)
            {
                // A class is a data class when WOC is below one third and either its public
                // attributes plus public accessors exceed 4 with WMC under 31, or exceed 10 with
                // WMC under 47. For example, WOC 0.2 with 6 public members and WMC 20 qualifies,
                // while the same class with WMC 35 does not, because 6 is not above 10.
                classDefinition.IsDataClass =
                    (classDefinition.Metrics.WeightOfClass < (1.0 / 3)
                        && (((classDefinition.Metrics.NumberOfPublicAttributes
                             + classDefinition.Metrics.
                         NumberOfPublicAccessorMethods) > 4
                                && (classDefinition.Metrics.WeightedMethodCount
                                    < 31))
                            || ((classDefinition.Metrics
                                     .NumberOfPublicAttributes
                                 + classDefinition.Metrics.
                             NumberOfPublicAccessorMethods) > 10
                                && (classDefinition.Metrics
                                            .WeightedMethodCount < 47))));
            }

            // This check sits outside the IsClass block, so a non-class whose IsDataClass was set
            // elsewhere still gets a warning.
            if (classDefinition.IsDataClass)
            {
                LOGGER.Warn("DataClass "
                    + classDefinition.FullQualifiedName);
            }
        }
    }
}
