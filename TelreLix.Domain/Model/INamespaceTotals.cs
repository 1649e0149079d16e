/*
 * Settable counters named after INamespaceMetrics with a Total prefix: counts per type kind,
 * statements, complexity, and numbers of types, methods, namespaces and direct children. It also
 * holds the number of root classes and the summed inheritance height of those root classes.
 */
namespace TelreLix.Domain.Model
{
    /// <summary>
    /// interface for namespace totals created during analysis
    /// 
    /// NOT persisted
    /// </summary>
    public interface INamespaceTotals
    {
        int TotalNumberOfClasses { get; set; }
        int TotalNumberOfInterfaces { get; set; }
        int TotalNumberOfDelegates { get; set; }
        int TotalNumberOfEnums { get; set; }
        int TotalNumberOfStructs { get; set; }

        int TotalNumberOfStatementsInNamespace { get; set; }
        int TotalComplexityOfNamespace { get; set; }

        int TotalNumberOfTypes { get; set; }
        int TotalNumberOfMethods { get; set; }
        int TotalNumberOfNamespaces { get; set; }
        int TotalNumberOfDirectChildren { get; set; }

        int TotalNumberOfRootClasses { get; set; }
        int TotalSumOfHeightOfInheritanceOfRootClasses { get; set; }
    }
}
