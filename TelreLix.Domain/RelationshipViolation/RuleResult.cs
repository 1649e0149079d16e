/*
 * Three outcome values for a relationship rule: OK, NOK and NA.
 */
namespace TelreLix.Domain.RelationshipViolation
{
    public enum RuleResult { OK, NOK, NA }
}
