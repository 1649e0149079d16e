/*
 * Keeps the observable tool pane and document pane collections that the UI shell binds to, filled
 * from the factories' default sets at construction. It subscribes to the open-new-view events,
 * which add non-default document panes, and to code model changes. A code model change drops all
 * non-default panes and loads the new model into the default 3D treemap pane. The last code model
 * is kept so default panes toggled on later start with it loaded. A memory report forces garbage
 * collection, lists default document panes that are still alive though no longer in the
 * collection, and hands them to a TreemapDissipator.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TelreLix.Domain.Model;
using TelreLix.UI.Common;
using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Common.Services;
using TelreLix.UI.Common.ViewModel;
using TelreLix.UI.Control.DependencyView;
using TelreLix.UI.Control.MetricTreemap3D;
using TelreLix.UI.Control.NamespaceMatrix;
using TelreLix.UI.Control.PolyMetricView;
using System.Text;

namespace TelreLix.UI.Services.ViewExtensionService
{
  public class ViewExtensionService : IViewExtensionService
  {
    /// <summary>
    /// Null until the first CodeModelChangedEvent carries a model; ToggleDefaultDocumentPane
    /// preloads new panes only once this is set.
    /// </summary>
    private ICodeModel lastCodeModel;
    private readonly ObservableCollection<ToolPaneViewModel> toolPaneViewModels =
      new ObservableCollection<ToolPaneViewModel>();

    private readonly ObservableCollection<DocumentPaneViewModel> documentPaneViewModels =
      new ObservableCollection<DocumentPaneViewModel>();

    private readonly TreemapDissipator treemapDissipator = new TreemapDissipator();

    /// <summary>
    /// The field initializers are replaced here by collections seeded with the default panes.
    /// Subscriptions go through Globals.EventService, so the handlers below only fire for events
    /// published on that service.
    /// </summary>
    public ViewExtensionService()
    {
      toolPaneViewModels = new ObservableCollection<ToolPaneViewModel>(ToolPaneFactory.BuildDefaultToolPaneViewModelSet());
      documentPaneViewModels = new ObservableCollection<DocumentPaneViewModel>(DocumentPaneFactory.BuildDefaultDocumentPaneViewModelSet());

      Globals.EventService.OpenNewCodeCityEvent.Subscribe(HandleOpenNewCodeCityEvent);
      Globals.EventService.OpenNewDependencyViewEvent.Subscribe(HandleOpenNewDependencyViewEvent);
      Globals.EventService.OpenNewPolymetricViewEvent.Subscribe(HandleOpenNewPolymetricViewEvent);
      Globals.EventService.OpenNewNamespaceMatrixEvent.Subscribe(HandleOpenNewNamespaceMatrixEvent);
      Globals.EventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
    }

    public ObservableCollection<ToolPaneViewModel> ToolPaneViewModels
    {
      get { return toolPaneViewModels; }
    }

    public ObservableCollection<DocumentPaneViewModel> DocumentPaneViewModels
    {
      get { return documentPaneViewModels; }
    }

    public System.Collections.Generic.ICollection<Type> GetDefaultDocumentTypes()
    {
      return DocumentPaneFactory.GetDefaultDocumentTypes();
    }

    public PaneViewModel TryGetContentByContentId(string contentId)
    {
      // Tool pane ids are checked first. An id matching neither factory, or one with no open pane,
      // yields null.
      if (ToolPaneFactory.IsToolPane(contentId))
      {   
        return ToolPaneViewModels.FirstOrDefault(c => c.ContentId == contentId);
      }
      
      if (DocumentPaneFactory.IsDocumentPane(contentId))
      {
        return DocumentPaneViewModels.FirstOrDefault(c => c.ContentId == contentId); 
      }

      return null;
    }

    public void ToggleDefaultDocumentPane(string contentId)
    {
      // Acts as an on/off switch: an existing default pane with this id is removed. Non-default
      // panes with the same id do not count and stay open.
      if (DocumentPaneViewModels.Any(c => c.ContentId.Equals(contentId) && c.IsDefault))
      {
        DocumentPaneViewModels.Remove(DocumentPaneViewModels.First(c => c.ContentId.Equals(contentId) && c.IsDefault));
      } 
      else
      {
        // Expects contentId to be one of the document pane type names. The new default pane gets
        // the last code model before it is added, so it opens already filled.
        var documentPaneViewModel = DocumentPaneFactory.CreateDefaultDocumentPaneViewModelByContentId(contentId);
        var documentpane = documentPaneViewModel.Content as IDocumentPaneContract;
        if (lastCodeModel != null && documentpane != null)
        {
          documentpane.LoadCodeModelElement(lastCodeModel); 
        }
        DocumentPaneViewModels.Add(documentPaneViewModel);
      }
    }

    public void TryRemoveDocumentViewModel(DocumentPaneViewModel documentPaneViewModel)
    {
      if (documentPaneViewModel == null) return;
      if (DocumentPaneViewModels.Contains(documentPaneViewModel))
      {
        DocumentPaneViewModels.Remove(documentPaneViewModel);
      }
    }

    private void HandleOpenNewCodeCityEvent(ICodeModelElementDataEventArgs eventArgs)
    {
      // Events without a code model element are ignored. Each handler differs only in the control
      // type it opens.
      if (eventArgs == null || eventArgs.CodeModelElement == null) return;

      OpenNewViewWithCodeModelElement(typeof(MetricTreemap3DControl), eventArgs.CodeModelElement);
    }

    private void HandleOpenNewDependencyViewEvent(ICodeModelElementDataEventArgs eventArgs)
    {
      if (eventArgs == null || eventArgs.CodeModelElement == null) return;

      OpenNewViewWithCodeModelElement(typeof(DependencyView), eventArgs.CodeModelElement);
    }

    private void HandleOpenNewPolymetricViewEvent(ICodeModelElementDataEventArgs eventArgs)
    {
      if (eventArgs == null || eventArgs.CodeModelElement == null) return;

      OpenNewViewWithCodeModelElement(typeof(PolyMetricViewControl), eventArgs.CodeModelElement);
    }

    private void HandleOpenNewNamespaceMatrixEvent(ICodeModelElementDataEventArgs eventArgs)
    {
      if (eventArgs == null || eventArgs.CodeModelElement == null) return;

      OpenNewViewWithCodeModelElement(typeof(NamespaceMatrixView), eventArgs.CodeModelElement);
    }

    private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
    {
      if (eventArgs == null || eventArgs.CodeModel == null) return;

      // Stored first so that default panes toggled on later receive this same model.
      lastCodeModel = eventArgs.CodeModel;

      // Equals MetricTreemap3DControl's FullName, the content id form the factory matches on.
      const string associatedContentId = "TelreLix.UI.Control.MetricTreemap3D.MetricTreemap3DControl";

      // Views opened for single elements of the old model are closed before the new model is
      // shown.
      RemoveNonDefaultViews();

      var documentPaneViewModel =
        DocumentPaneViewModels.FirstOrDefault(c => c.ContentId.Equals(associatedContentId) && c.IsDefault);

      // If the user has toggled the default 3D treemap off, it is recreated and tracked as a
      // default pane again.
      if (documentPaneViewModel == null)
      {
        documentPaneViewModel = DocumentPaneFactory.CreateDefaultDocumentPaneViewModelByContentId(associatedContentId);
        DocumentPaneViewModels.Add(documentPaneViewModel);
      }

      var documentPaneContent = documentPaneViewModel.Content as IDocumentPaneContract;

      documentPaneContent.LoadCodeModelElement(lastCodeModel);

      documentPaneViewModel.IsVisible = true;
      documentPaneViewModel.IsActive = true;
    }

    private void RemoveNonDefaultViews()
    {
      var documentPaneViewModelsToBeRemoved =
        DocumentPaneViewModels.Where(c => !c.IsDefault);

      // ToArray takes a snapshot first. Removing items while enumerating the lazy Where over the
      // same ObservableCollection would throw InvalidOperationException.
      foreach (var documentPaneViewModel in documentPaneViewModelsToBeRemoved.ToArray())
      {
        DocumentPaneViewModels.Remove(documentPaneViewModel);
      }
    }

    private void OpenNewViewWithCodeModelElement(Type viewType, ICodeModelElement element)
    {
      // These panes are non-default, so the next code model change closes them, and the factory
      // does not track them for the memory report.
      var viewModel = DocumentPaneFactory.CreateNonDefaultDocumentPaneViewModelByContentId(viewType.FullName);
      viewModel.IsActive = true;
      LoadCodeModelElementInViewModelsContent(viewModel, element);
      DocumentPaneViewModels.Add(viewModel);
    }

    private void LoadCodeModelElementInViewModelsContent(DocumentPaneViewModel documentPaneViewModel, ICodeModelElement element)
    {
      var documentPaneContent = documentPaneViewModel.Content as IDocumentPaneContract;

      if (documentPaneContent != null)
      {
        // FollowEvents is turned off before the element is loaded. Content that is not an
        // IDocumentPaneContract is left empty.
        documentPaneContent.FollowEvents = false;
        documentPaneContent.LoadCodeModelElement(element);
      }
    }

    public string GetMemoryReport()
    {
      var sb = new StringBuilder();

      sb.AppendLine("Toolpanes:");

      sb.AppendLine(string.Format("Total Memory before GC: {0}", GC.GetTotalMemory(false)));
      
      // Passing true forces a full collection and waits for it, so the weak-reference checks in
      // the reports below see only objects that are really still reachable.
      sb.AppendLine(string.Format("Total Memory after GC: {0}", GC.GetTotalMemory(true)));

      CreateToolPaneReport(sb);

      CreateDocumentPaneReport(sb);

      sb.AppendLine("TreemapDissipator:");
      sb.AppendLine(treemapDissipator.GetReport());
      
      return sb.ToString();
    }

    private void CreateDocumentPaneReport(StringBuilder reportBuilder)
    {
      reportBuilder.AppendLine("Documentpanes:");

      var createdPanes = DocumentPaneFactory.GetCreatedPanes();

      reportBuilder.AppendLine(string.Format("DocumentPaneViewModels.Count {0}", DocumentPaneViewModels.Count));

      reportBuilder.AppendLine(string.Format("tempCreatedDocumentPanes.Count {0}", createdPanes.Count));
      
      reportBuilder.AppendLine(string.Format("tempCreatedDocumentPanes.Count IsAlive {0}", createdPanes.Count(c => c.IsAlive)));

      reportBuilder.AppendLine("Living Types:");
      foreach (var weakReference in createdPanes)
      {
        var target = weakReference.Target;
        if (target != null)
        {
          // A tracked default pane that is still alive but no longer in the collection is listed
          // by its ToString text and passed to the dissipator. That detaches its content, so
          // producing this report also changes those panes.
          if (!DocumentPaneViewModels.Contains(target))
          {
            reportBuilder.AppendLine(target.ToString());
            treemapDissipator.Add(target as DocumentPaneViewModel);
          }
        }
      }
    }

    private void CreateToolPaneReport(StringBuilder reportBuilder)
    {
      var createdPanes = ToolPaneFactory.GetCreatedPanes();

      reportBuilder.AppendLine(string.Format("ToolPaneViewModels.Count {0}", ToolPaneViewModels.Count));

      reportBuilder.AppendLine(string.Format("tempCreatedToolPanes.Count {0}", createdPanes.Count));
      
      reportBuilder.AppendLine(string.Format("tempCreatedToolPanes.Count IsAlive {0}", createdPanes.Count(c => c.IsAlive)));

      // Blank line to separate the tool pane figures from the document pane section that follows.
      reportBuilder.AppendLine();
    }

  	
  }
}
