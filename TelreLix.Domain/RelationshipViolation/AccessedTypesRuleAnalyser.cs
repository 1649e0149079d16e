namespace TelreLix.Domain.RelationshipViolation
{
    using System.Collections.Generic;
    using TelreLix.Domain.Model;

    /// <summary>
    /// Checks whether one type may use another by the namespace rules: a rule matches when the using type's namespace
    /// is its FromNamespace (or a sub-namespace of it) and the used type's namespace its ToNamespace (or a sub-namespace);
    /// the first matching rule decides.
    /// </summary>
    public class AccessedTypesRuleAnalyser
    {
        private readonly IEnumerable<ViolationRule> rules;

        public AccessedTypesRuleAnalyser(IEnumerable<ViolationRule> rules)
        {
            this.rules = rules;
        }

        /// <summary>
        /// True only when the first matching rule is Deny. When no rule matches (NA), the pair is
        /// not a violation.
        /// </summary>
        public bool ViolatesRules(ITypeDefinition from, ITypeDefinition to)
        {
            return Check(from, to) == RuleResult.NOK;
        }

        private RuleResult Check(ITypeDefinition from, ITypeDefinition to)
        {
            // Rule order decides the result: an earlier Allow for the same pair shadows a later
            // Deny.
            foreach (ViolationRule rule in rules)
            {
                if (IsInNamespace(from, rule.FromNamespace) && IsInNamespace(to, rule.ToNamespace))
                {
                    return rule.Kind == RuleKind.Deny ? RuleResult.NOK : RuleResult.OK;
                }
            }
            return RuleResult.NA;
        }

        private static bool IsInNamespace(ITypeDefinition type, string namespaceName)
        {
            string name = type.EnclosingNamespace.FullQualifiedName;
            // The added dot keeps "A.B" from matching "A.Bc" while still matching "A.B.C".
            return name == namespaceName || name.StartsWith(namespaceName + ".");
        }
    }
}
