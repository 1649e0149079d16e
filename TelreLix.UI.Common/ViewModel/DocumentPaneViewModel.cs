namespace TelreLix.UI.Common.ViewModel
{
    public class DocumentPaneViewModel : PaneViewModel
    {
        /// <summary>True for the panes the shell keeps across code model changes.</summary>
        public bool IsDefault { get; set; }
    }
}
