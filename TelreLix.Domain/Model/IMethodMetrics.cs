/*
 * Per-method metric contract. Statement, nesting, block and cyclomatic counts can be set, while
 * conditionals, operation calls and method coupling are read-only. It also carries fan-out,
 * internal and external duplicated lines, and line and branch coverage.
 */
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Set of metrics attached to a method
    /// </summary>
    public interface IMethodMetrics : IMetric
    {
        int NumberOfStatements { get; set; }
        int MaximumNesting { get; set; }
        int NumberOfBlocks { get; set; }
        int CyclomaticComplexity { get; set; }

        int NumberOfConditionals { get; }
        int NumberofOperationCalls { get; }
        int MethodCoupling { get; }
        float FanOut { get; set; }
        int NumberOfLinesOfCodeDuplicatedInternally { get; set; }
        int NumberOfLinesOfCodeDuplicatedExternally { get; set; }
        float LineCoverage { get; set; }
        float BranchCoverage { get; set; }
    }
}
