/*
 * Pane state a docking host binds to: content, visibility and activity, each raising
 * PropertyChanged when set, while id and title are read through the content's IPaneContract.
 */
namespace TelreLix.UI.Common.ViewModel
{
    using TelreLix.UI.Common.Contracts;

    /// <summary>A pane of the shell: its content is a tool or document control, which names the pane.</summary>
    public class PaneViewModel : ViewModelBase
    {
        private object content;
        private bool isVisible;
        private bool isActive;

        public object Content
        {
            get { return content; }
            // Raises PropertyChanged on every set, even when the same content is set again.
            set
            {
                content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        public string ContentId
        {
            // Null when the content is null or does not implement IPaneContract; setting Content
            // raises no change notice for this property or Title.
            get { return (Content as IPaneContract)?.ContentId; }
        }

        public string Title
        {
            get { return (Content as IPaneContract)?.Title; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                RaisePropertyChanged(() => IsActive);
            }
        }
    }
}
