/*
 * Walks a code model bottom-up to roll metrics upward: the model visit goes to each system, each
 * system to its namespaces, each namespace to its types and nested namespaces, and each type to
 * its methods. Every level calls Accept on a child first and only then adds that child's filled
 * metrics or totals into its own. A parent's sums therefore depend on its children being visited
 * in the same pass. The type visit also marks root classes and data classes, and results are
 * reported through log4net at debug, info and warning level.
 */
using log4net;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Text;

namespace TelreLix.Domain.CalculatedMetrics
{
    /// <summary>
    /// One visitor instance serves the whole traversal and keeps no state of its own beyond the
    /// static logger; every result is written into the model objects it visits.
    /// </summary>
    public class CalculateMetricsVisitor : AbstractCodeModelVisitor
    {
        /// <summary>
        /// The IsDebugEnabled and IsInfoEnabled checks below use this logger so that timestamp and
        /// summary strings are not built when those levels are off.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(CalculateMetricsVisitor));

        /// <summary>
        /// Entry point for the whole model. Each system's TotalComplexity is added onto
        /// TotalComplexityOfCodeModel with +=, so the model total equals the sum of its systems
        /// only if it starts at zero.
        /// </summary>
        public override void Visit(ICodeModel codemodel)
        {
            if (LOGGER.IsDebugEnabled)
            {
                var now = DateTime.Now;
                LOGGER.Debug("Calculating metrics for CodeModel, start time is" + now);
            }
            //** compute total complexity 
            foreach (var system in codemodel.Systems)
            {
                // Accept must run before TotalComplexity is read, because the system visit is what
                // fills that value.
                system.Accept(this);
                codemodel.Totals.TotalComplexityOfCodeModel += system.TotalComplexity;
            }
            if (LOGGER.IsDebugEnabled)
            {
                var now = DateTime.Now;
                LOGGER.Debug("Calculating metrics for CodeModel finished, end time is" + now);
            }
        }

        /// <summary>
        /// Sums each namespace's counts into the system after visiting it. All counters use +=, so
        /// they must start at zero for one pass to give the sum; for example, two namespaces with
        /// 12 and 30 statements leave TotalNumberOfStatements at 42.
        /// </summary>
        public override void Visit(ISystemDefinition systemDefinition)
        {
            if (LOGGER.IsDebugEnabled)
            {
                var now = DateTime.Now;
                LOGGER.Debug("Calculating metrics for System, start time is" + now);
            }
            // The foreach casts each element to the concrete NamespaceDefinition, so an element of
            // another type throws InvalidCastException.
            foreach (NamespaceDefinition ns in systemDefinition.Namespaces)
            {
                ns.Accept(this);
                systemDefinition.Totals.TotalComplexity += ns.TotalComplexityOfNamespace;
                systemDefinition.Totals.TotalNumberOfStatements += ns.TotalNumberOfStatementsInNamespace;
                systemDefinition.Totals.TotalNumberOfMethods += ns.TotalNumberOfMethods;
                systemDefinition.TotalNumberOfTypes += ns.TotalNumberOfTypes;
                systemDefinition.TotalNumberOfNamespaces += ns.TotalNumberOfNamespaces;
                systemDefinition.TotalNumberOfClasses += ns.TotalNumberOfClasses;
                systemDefinition.TotalNumberOfInterfaces += ns.TotalNumberOfInterfaces;
                systemDefinition.TotalNumberOfDelegates += ns.TotalNumberOfDelegates;
                systemDefinition.TotalNumberOfEnums += ns.TotalNumberOfEnums;
                systemDefinition.TotalNumberOfStructs += ns.TotalNumberOfStructs;
            }
            if (LOGGER.IsDebugEnabled)
            {
                var now = DateTime.Now;
                LOGGER.Debug("Calculating metrics for System finished, end time is" + now);
            }
        }

        /// <summary>
        /// Builds a namespace's numbers in two layers. Metrics holds sums over the types declared
        /// directly in this namespace. Totals starts as a copy of Metrics and then adds the Totals
        /// of every nested namespace, so it covers the whole subtree. For example, own types with
        /// 10 statements plus one nested namespace whose Totals show 5 give Metrics 10 and Totals
        /// 15.
        /// </summary>
        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            LOGGER.Debug("Calculating metrics for namespace " + namespaceDefinition.FullQualifiedName);
            // Each type is visited before it is summed, because the type visit is where
            // IsRootClass gets set and where the type's method metrics are gathered.
            foreach (TypeDefinition type in namespaceDefinition.Types)
            {
                type.Accept(this);
                namespaceDefinition.Metrics.NumberOfStatementsInNamespace += type.NumberOfILStatements;
                namespaceDefinition.Metrics.ComplexityOfNamespace += type.WeightedMethodCount;
                namespaceDefinition.Metrics.NumberOfMethods += type.NumberOfMethods;
                namespaceDefinition.Metrics.NumberOfDirectChildren += type.NumberOfChildren;
                namespaceDefinition.Metrics.NumberofOperationCalls += type.NumberofOperationCalls;

                // Only root classes add to the root-class count and the inheritance height sum;
                // for example, two root classes with heights 3 and 1 give NumberOfRootClasses 2
                // and a sum of 4.
                if (type.IsRootClass)
                {
                    namespaceDefinition.Metrics.NumberOfRootClasses += 1;
                    namespaceDefinition.Metrics.SumOfHeightOfInheritanceOfRootClasses += type.HeightOfInheritanceTree;
                }
            }
            // Totals are assigned from Metrics, not added to, so the subtree totals restart from
            // this namespace's own values before nested namespaces are added. The type, class,
            // interface, delegate, enum, struct and namespace counts are copied from Metrics
            // without being summed in the type loop above.
            namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace = namespaceDefinition.Metrics.NumberOfStatementsInNamespace;
            namespaceDefinition.Totals.TotalComplexityOfNamespace = namespaceDefinition.Metrics.ComplexityOfNamespace;
            namespaceDefinition.Totals.TotalNumberOfTypes = namespaceDefinition.Metrics.NumberOfTypes;
            namespaceDefinition.Totals.TotalNumberOfMethods = namespaceDefinition.Metrics.NumberOfMethods;
            namespaceDefinition.Totals.TotalNumberOfNamespaces = namespaceDefinition.Metrics.NumberOfNamespaces;
            namespaceDefinition.Totals.TotalNumberOfClasses = namespaceDefinition.Metrics.NumberOfClasses;
            namespaceDefinition.Totals.TotalNumberOfInterfaces = namespaceDefinition.Metrics.NumberOfInterfaces;
            namespaceDefinition.Totals.TotalNumberOfDelegates = namespaceDefinition.Metrics.NumberOfDelegates;
            namespaceDefinition.Totals.TotalNumberOfEnums = namespaceDefinition.Metrics.NumberOfEnums;
            namespaceDefinition.Totals.TotalNumberOfStructs = namespaceDefinition.Metrics.NumberOfStructs;
            namespaceDefinition.Totals.TotalNumberOfDirectChildren = namespaceDefinition.Metrics.NumberOfDirectChildren;
            namespaceDefinition.Totals.TotalNumberOfRootClasses = namespaceDefinition.Metrics.NumberOfRootClasses;
            namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses = namespaceDefinition.Metrics.SumOfHeightOfInheritanceOfRootClasses;

            // Each nested namespace is visited recursively before its Totals are read, which is
            // what carries the sums down through any depth of nesting.
            foreach (NamespaceDefinition nestedNamespace in namespaceDefinition.NestedNamespaces)
            {
                nestedNamespace.Accept(this);
                namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace += nestedNamespace.Totals.TotalNumberOfStatementsInNamespace;
                namespaceDefinition.Totals.TotalComplexityOfNamespace += nestedNamespace.Totals.TotalComplexityOfNamespace;
                namespaceDefinition.Totals.TotalNumberOfMethods += nestedNamespace.Totals.TotalNumberOfMethods;
                namespaceDefinition.Totals.TotalNumberOfTypes += nestedNamespace.Totals.TotalNumberOfTypes;
                namespaceDefinition.Totals.TotalNumberOfNamespaces += nestedNamespace.Totals.TotalNumberOfNamespaces;
                namespaceDefinition.Totals.TotalNumberOfClasses += nestedNamespace.Totals.TotalNumberOfClasses;
                namespaceDefinition.Totals.TotalNumberOfInterfaces += nestedNamespace.Totals.TotalNumberOfInterfaces;
                namespaceDefinition.Totals.TotalNumberOfDelegates += nestedNamespace.Totals.TotalNumberOfDelegates;
                namespaceDefinition.Totals.TotalNumberOfEnums += nestedNamespace.Totals.TotalNumberOfEnums;
                namespaceDefinition.Totals.TotalNumberOfStructs += nestedNamespace.Totals.TotalNumberOfStructs;
                namespaceDefinition.Totals.TotalNumberOfDirectChildren += nestedNamespace.Totals.TotalNumberOfDirectChildren;
                namespaceDefinition.Metrics.NumberofOperationCalls += nestedNamespace.NumberofOperationCalls;
                namespaceDefinition.Totals.TotalNumberOfRootClasses += nestedNamespace.Totals.TotalNumberOfRootClasses;
                namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses += nestedNamespace.Totals.TotalSumOfHeightOfInheritanceOfRootClasses;
            }

            // compute pyramids
            if (LOGGER.IsInfoEnabled)
            {
                // The summary uses the subtree Totals, so a parent's line includes all of its
                // nested namespaces.
                StringBuilder builder = new StringBuilder("Pyramidal overview of namespace '");
                builder.Append(namespaceDefinition.FullQualifiedName);
                builder.Append("': size [CYCLO = ");
                builder.Append(namespaceDefinition.Totals.TotalComplexityOfNamespace);
                builder.Append("', LOC = ");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfStatementsInNamespace);
                builder.Append("', NOM = ");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfMethods);
                builder.Append("', NOT(ypes) = ");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfTypes);
                builder.Append("', NOC(lasses) = ");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfClasses);
                builder.Append("', NOP(=namespaces) = ");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfNamespaces);
                builder.Append("] coupling[TODO] inheritance [ TotalNumberOfRootClasses =");
                builder.Append(namespaceDefinition.Totals.TotalNumberOfRootClasses);
                builder.Append("', TotalSumOfHitOfRootClasses = ");
                builder.Append(namespaceDefinition.Totals.TotalSumOfHeightOfInheritanceOfRootClasses);
                builder.Append("]");
                LOGGER.Info(builder.ToString());
            }
        }

        /// <summary>
        /// The type visit reads LOC, CC and NOS from each method right after this returns.
        /// </summary>
        public override void Visit(IMethodDefinition methodDefinition)
        {
            /* nothing to do yet */
            int overheadInAnalyzer = methodDefinition.Metrics.MethodCoupling; // dummy operation to get Metrics computed.
        }

        /// <summary>
        /// Visits every method and then sums the methods' stored LOC, CC and NOS values, casting
        /// each to int. Fractions are therefore dropped per method: methods with 12.7 and 3.2 LOC
        /// add up to 15, not 15.9.
        /// </summary>
        public override void Visit(ITypeDefinition classDefinition)
        {
            LOGGER.Debug("Calculating metrics for " + classDefinition.FullQualifiedName);
            int locAccu = 0;
            int complexity = 0;
            int nos = 0;
            foreach (var method in classDefinition.Methods)
            {
                //** compute metrics of methods
                method.Accept(this);
                locAccu += (int)method.GetFloatMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE);
                complexity += (int)method.GetFloatMetricValue("CC");
                nos += (int)method.GetFloatMetricValue("NOS");
            }

            // LOC is written only when there is at least one method, so a type with no methods
            // keeps whatever LOC value it already had instead of being set to 0.
            if (classDefinition.Methods.Count > 0)
            {
                classDefinition.SetMetricValue("LOC", locAccu);
            }

            int weightedNumberOfStatements = classDefinition.Metrics.WeigthedNumberOfStatements;
            int weightedMethodCount = classDefinition.Metrics.WeightedMethodCount;
            // The division is done in float, with 0 when there are no methods so that nothing is
            // divided by zero; a WMC of 7 over 2 methods gives 3.5.
            classDefinition.Metrics.AverageMethodWeight = (classDefinition.Metrics.NumberOfMethods != 0) ? (float)classDefinition.Metrics.WeightedMethodCount / classDefinition.Metrics.NumberOfMethods : 0;
            int couplingBetweenObjectsClass = classDefinition.Metrics.CouplingBetweenObjectClasses;
            float weigthOfClass = classDefinition.Metrics.WeightOfClass;
            int nocond = classDefinition.Metrics.WeightNumberOfConditionals;



            // 1): check if this is a "root class". Then: add to WOC and DIT
            if (classDefinition.IsClass && classDefinition.BaseClass != null)
            {
                // A class counts as a root when its direct base is System.Object or a stub;
                // interfaces and types without a base class never reach this test. The flag is
                // only ever set to true here, so a type visited again keeps an earlier true.
                if (classDefinition.BaseClass.FullQualifiedName.Equals(@"System.Object")
                 || classDefinition.BaseClass.IsStub //means, it is an external dependency: so we assume that the system root class is not somewhere in the *inspected* model
                )
                {
                    classDefinition.IsRootClass = true; // this makes it likely to be contributing to InheritanceTree metric afterwards; @see NamespaceDefinition and CalculateMetricsVisitor
                }
            }

            // do markups important for checking OO-module
            MeasureClassDisharmonies(classDefinition);
            if (LOGGER.IsInfoEnabled)
            {
                StringBuilder builder = new StringBuilder("Type '");
                builder.Append(classDefinition.FullQualifiedName);
                builder.Append("': [WMC = ");
                builder.Append(classDefinition.Metrics.WeightedMethodCount);
                builder.Append("', WNOS = ");
                builder.Append(classDefinition.Metrics.WeigthedNumberOfStatements);
                builder.Append("', CBO = ");
                builder.Append(classDefinition.Metrics.CouplingBetweenObjectClasses);
                builder.Append("', DIT = ");
                builder.Append(classDefinition.Metrics.DepthOfInheritanceTree);
                builder.Append("', WOC = ");
                builder.Append(classDefinition.Metrics.WeightOfClass);
                LOGGER.Info(builder.ToString());
            }
        }

        /// <summary>
        /// Set indicator-flags to detect code-smells based for the available metric-values, cf. Lanza's TopMetic
        /// Only applicable, if <code>classDefinition</code> is a class (not, e.g. an interface).
        /// </summary>
        /// <param name="classDefinition"></param>
        private static void MeasureClassDisharmonies(ITypeDefinition classDefinition)
        {
            // Data class test: WeightOfClass must be below one third, and either public attributes
            // plus accessors exceed 4 with WMC at most 30, or exceed 10 with WMC at most 46. For
            // example, WOC 0.2, 6 public members and WMC 35 fail both branches and the type is not
            // a data class.
            if (classDefinition.IsClass)
            {
                // see compare.htm: Defining Data Classes
                classDefinition.IsDataClass =
                    classDefinition.Metrics.WeightOfClass < 1.0F / 3.0F
                    && (
                        (classDefinition.Metrics.NumberOfPublicAttributes + classDefinition.Metrics.NumberOfPublicAccessorMethods > 4 && classDefinition.Metrics.WeightedMethodCount < 31)
                        || (classDefinition.Metrics.NumberOfPublicAttributes + classDefinition.Metrics.NumberOfPublicAccessorMethods > 10 && classDefinition.Metrics.WeightedMethodCount < 47)
                    );
            }
            // This check sits outside the IsClass test, so for a non-class the warning reflects
            // whatever value the flag already held, because only classes have it recomputed.
            if (classDefinition.IsDataClass)
            {
                LOGGER.Warn("DataClass " + classDefinition.FullQualifiedName);
            }
        }
    }
}
