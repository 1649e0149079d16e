/*
 * Creates the view models for document panes, using each control type's full name as the content
 * id. A fixed list of known pane types sets which ids are valid, and a smaller default list sets
 * which panes make up the starting layout. Controls are built by reflection through their
 * parameterless constructor and wrapped in a visible DocumentPaneViewModel. Default panes are also
 * recorded as weak references so a memory report can later see which of them are still alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.ViewModel;
using TelreLix.UI.Control.DependencyView;
using TelreLix.UI.Control.MetricGrid;
using TelreLix.UI.Control.MetricTreemap;
using TelreLix.UI.Control.MetricTreemap3D;
using TelreLix.UI.Control.NamespaceMatrix;
using TelreLix.UI.Control.PolyMetricView;
using TelreLix.UI.Control.Report;
using TelreLix.UI.Control.SourceCodeView; 
using TelreLix.UI.Control.StartPane;

namespace TelreLix.UI.Services.ViewExtensionService
{
	internal class DocumentPaneFactory
	{
		/// <summary>
		/// All document pane control types that may be opened; an id is valid only if it equals one
		/// of these types' FullName exactly.
		/// </summary>
		private static readonly List<Type> DocumentPanetypes;
		/// <summary>
		/// Types built by BuildDefaultDocumentPaneViewModelSet, in this order, which is the order
		/// the default panes are added.
		/// </summary>
		private static readonly List<Type> DefaultDocumentPanetypes;
		/// <summary>
		/// Weak references let the report check IsAlive without keeping closed panes in memory.
		/// </summary>
		private static readonly List<WeakReference> CreatedPanes; 

		static DocumentPaneFactory()
		{
			DocumentPanetypes = new List<Type>
			                    	{
			                    		typeof (StartPaneControl),
			                    		typeof (DependencyView),
			                    		typeof (PolyMetricViewControl),
			                    		typeof (MetricTreemap3DControl),
			                    		typeof (MetricTreemapView),
			                    		typeof (CodePanel),
																	typeof (MetricGridView),
																	typeof (NamespaceMatrixView),
																	typeof (ReportView)
			                    	};

			DefaultDocumentPanetypes = new List<Type>
			                    	{
			                    		typeof (MetricTreemap3DControl),
			                    		typeof (MetricTreemapView),
			                    		typeof (MetricGridView),
			                    		typeof (CodePanel),
																	typeof (StartPaneControl)
			                    	};

      CreatedPanes = new List<WeakReference>();
		}

		internal static DocumentPaneViewModel CreateDefaultDocumentPaneViewModelByContentId(string contentId)
		{
			if (IsDocumentPane(contentId))
			{
				var documentPaneViewModel = GetDocumentPaneViewModel(contentId);
				documentPaneViewModel.IsDefault = true;
        // Only default panes are tracked; the non-default path below does not record them.
        CreatedPanes.Add(new WeakReference(documentPaneViewModel));
				return documentPaneViewModel;
			}
			return null;
		}

		internal static DocumentPaneViewModel CreateNonDefaultDocumentPaneViewModelByContentId(string contentId)
		{
			if (IsDocumentPane(contentId))
			{
				var documentPaneViewModel = GetDocumentPaneViewModel(contentId);
				documentPaneViewModel.IsDefault = false;
				return documentPaneViewModel;
			}
			return null;
		}
    
    internal static ICollection<DocumentPaneViewModel> BuildDefaultDocumentPaneViewModelSet()
		{
      // Builds one new default pane for each default type, for example five panes for the five
      // listed types.
      return DefaultDocumentPanetypes.Select(c => CreateDefaultDocumentPaneViewModelByContentId(c.FullName)).ToList();
		}

    internal static ICollection<Type> GetDefaultDocumentTypes()
    {
      return DefaultDocumentPanetypes;
    }

		internal static bool IsDocumentPane(string contentId)
		{
			// A null contentId gives false, since Equals(null) on a string returns false rather
			// than throwing.
			return DocumentPanetypes.Any(c => c.FullName.Equals(contentId));
		}

    internal static List<WeakReference> GetCreatedPanes()
    {
      return CreatedPanes;
    }

	  private static DocumentPaneViewModel GetDocumentPaneViewModel(string contentId)
		{
			return new DocumentPaneViewModel
			{
				Content = ResolveDocumentControlByContentId(contentId),
				IsVisible = true
			};
		}

		private static IDocumentPaneContract ResolveDocumentControlByContentId(string contentId)
		{
			var paneType = DocumentPanetypes.FirstOrDefault(c => c.FullName.Equals(contentId));

			if (paneType != null)
			{
				// Needs a public parameterless constructor. The "as" cast yields null content if
				// the type does not implement IDocumentPaneContract.
				return Activator.CreateInstance(paneType) as IDocumentPaneContract;
			}

			return null;
		}
	}
}
