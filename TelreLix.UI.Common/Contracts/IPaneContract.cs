namespace TelreLix.UI.Common.Contracts
{
    /// <summary>What a pane host reads from a pane's content.</summary>
    public interface IPaneContract
    {
        string ContentId { get; }

        string Title { get; }

        string TitleToolTip { get; }

        string IconUri { get; }

        object ToolPaneHeaderControls { get; }
    }
}
