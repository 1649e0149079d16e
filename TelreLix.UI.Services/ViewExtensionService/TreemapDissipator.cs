/*
 * Detaches document panes that are still alive after they have been closed. It records weak
 * references to them and to their controls so a report can show which ones garbage collection has
 * not yet reclaimed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelreLix.UI.Common.ViewModel;
using TelreLix.UI.Control.MetricTreemap;

namespace TelreLix.UI.Services.ViewExtensionService
{
	internal class TreemapDissipator
	{
		private readonly List<WeakReference> addedViewModels = new List<WeakReference>();
		private readonly List<WeakReference> addedUserControls = new List<WeakReference>();

		internal void Add(DocumentPaneViewModel documentPaneViewModel)
		{
      // Callers must pass a non-null view model. Its Content is read here, and then cleared below.
      var treemap = documentPaneViewModel.Content as MetricTreemapView;
      if (treemap != null)
      {
        treemap.Dissipate();
      }
			
			addedUserControls.Add(new WeakReference(documentPaneViewModel.Content));
			// Clearing Content cuts the view model's link to the control, so each one can be
			// collected apart from the other.
			documentPaneViewModel.Content = null;
			addedViewModels.Add(new WeakReference(documentPaneViewModel));
		}

		internal string GetReport()
		{
			var sb = new StringBuilder();

			// Counts only entries whose targets are still reachable, for example
			// "addedViewModels.Count IsAlive 2" when two detached view models remain.
			sb.AppendLine(
				string.Format(
					"addedViewModels.Count IsAlive {0}",
					addedViewModels.Count(c => c.IsAlive)));

			sb.AppendLine(
				string.Format(
					"addedUserControls.Count IsAlive {0}",
					addedUserControls.Count(c => c.IsAlive)));

			return sb.ToString();
		}

		
	}
}
