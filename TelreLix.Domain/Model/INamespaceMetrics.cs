using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Metrics specific to an internal object identified as a namespace.
    /// </summary>
    public interface INamespaceMetrics : IMetric
    {
        /// <summary>
        /// The counts per type kind are read-only, while the statement, complexity and structure
        /// counts below are settable.
        /// </summary>
        int NumberOfClasses { get; }
        int NumberOfInterfaces { get; }
        int NumberOfDelegates { get; }
        int NumberOfEnums { get; }
        int NumberOfStructs { get; }

        int NumberOfStatementsInNamespace { get; set; }
        int ComplexityOfNamespace { get; set; }

        int NumberOfTypes { get; }
        /* Methods of a namespace refer to global functions of a file in C++ like projects. In OOP world, the value should be 0 */
        int NumberOfMethods { get; set; }
        int NumberOfNamespaces { get; set; }
        int NumberOfDirectChildren { get; set; }

        /// <summary>
        /// Count and summed height are kept apart, so an average height is sum over count: 12 over
        /// 4 gives 3.
        /// </summary>
        int NumberOfRootClasses { get; set; }
        int SumOfHeightOfInheritanceOfRootClasses { get; set; }
        int NumberofOperationCalls { get; set; }
    }
}
