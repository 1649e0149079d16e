/*
 * Gives the shell its tool and document pane view models as observable collections, the default
 * document view types, lookup and toggling of panes by content id, removal of a document pane, and
 * a memory report text.
 */
namespace TelreLix.UI.Common.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using TelreLix.UI.Common.ViewModel;

    public interface IViewExtensionService
    {
        ObservableCollection<ToolPaneViewModel> ToolPaneViewModels { get; }

        ObservableCollection<DocumentPaneViewModel> DocumentPaneViewModels { get; }

        ICollection<Type> GetDefaultDocumentTypes();

        PaneViewModel TryGetContentByContentId(string contentId);

        void ToggleDefaultDocumentPane(string contentId);

        void TryRemoveDocumentViewModel(DocumentPaneViewModel documentPaneViewModel);

        string GetMemoryReport();
    }
}
