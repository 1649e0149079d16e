namespace TelreLix.Domain.RelationshipViolation
{
    /// <summary>Allows or denies types of one namespace (and its sub-namespaces) to use types of another.</summary>
    public class ViolationRule
    {
        /// <summary>
        /// Matched exactly or as a dot-separated prefix. Kind decides whether the match allows or
        /// denies.
        /// </summary>
        public string FromNamespace { get; set; }
        public string ToNamespace { get; set; }
        public RuleKind Kind { get; set; }
    }
}
