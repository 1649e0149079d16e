/*
 * Marks a relationship rule as allowing or denying a relationship.
 */
namespace TelreLix.Domain.RelationshipViolation
{
    public enum RuleKind { Allow, Deny }
}
