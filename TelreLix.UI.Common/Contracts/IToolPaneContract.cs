/*
 * Tool panes add no members to what a pane host reads.
 */
namespace TelreLix.UI.Common.Contracts
{
    public interface IToolPaneContract : IPaneContract
    {
    }
}
