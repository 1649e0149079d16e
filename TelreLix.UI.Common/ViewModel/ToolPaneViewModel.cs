/*
 * A pane view model kind for tool panes, adding nothing to PaneViewModel.
 */
namespace TelreLix.UI.Common.ViewModel
{
    public class ToolPaneViewModel : PaneViewModel
    {
    }
}
