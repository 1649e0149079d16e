
/*
 * Declares per-type metric values on top of IMetric, mixing settable counts and ratios with
 * get-only values that the implementation supplies.
 */
namespace TelreLix.Domain.Model
{
    public interface ITypeMetrics : IMetric
    {
        int NumberOfPublicAttributes { get; set; }
        int NumberOfPrivateAttributes { get; set; }
        int NumberOfMethods { get; set; }
        int NumberOfILStatements { get; }
        int NumberOfChildren { get; set; }
        int DepthOfInheritanceTree { get; set; }
        /// <summary>
        /// Get-only, unlike DepthOfInheritanceTree, so callers read it but cannot assign it.
        /// </summary>
        int HeightOfInheritanceTree { get; }
        int WeightedMethodCount { get; }
        int CouplingBetweenObjectClasses { get; }
        /// <summary>
        /// A float, so the average keeps its fractional part.
        /// </summary>
        float AverageMethodWeight { get; set; }
        int WeightNumberOfConditionals { get; }
        int WeigthedNumberOfStatements { get; }
        int NumberofOperationCalls { get; }
        int NumberOfAccessorMethods { get; set; }
        int NumberOfPublicAccessorMethods { get; set; }
        int NumberOfPublicMethods { get; set; }
        float WeightOfClass { get; set; }
        int NumberOfLinesOfCodeDuplicatedInternally { get; set; }
        int NumberOfLinesOfCodeDuplicatedExternally { get; set; }
        float TightClassCohesion { get; set; }
        float NumberOfMethodsAdded { get; set; }
        int NonCommentingLinesOfCode { get; set; }
        /// <summary>
        /// Coverage values are floats, and this interface fixes no scale for them.
        /// </summary>
        float LineCoverage { get; set; }
        float BranchCoverage { get; set; }
    }
}
