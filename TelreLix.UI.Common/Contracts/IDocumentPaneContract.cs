/*
 * A pane that can load a code model element and carries a settable FollowEvents flag.
 */
namespace TelreLix.UI.Common.Contracts
{
    public interface IDocumentPaneContract : IPaneContract, ICodeModelElementLoader
    {
        bool FollowEvents { get; set; }
    }
}
