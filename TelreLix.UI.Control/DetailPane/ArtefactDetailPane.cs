/*
 * Shows, in a read-only grid, the metric list of the last system, namespace or type published
 * through a selection event; the three handlers only unwrap their event arguments and pass the
 * element to ShowMetrics. Without an event service the pane subscribes to nothing and the grid
 * stays empty.
 */
namespace TelreLix.UI.Control.DetailPane
{
    using System.Windows.Controls;
    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The metric list (MetricDetails) of the system, namespace or type selected anywhere.
    /// </summary>
    public class ArtefactDetailPane : UserControl, IToolPaneContract
    {
        /// <summary>
        /// AutoGenerateColumns is left at its default, so the columns come from the properties of
        /// the MetricDetail items.
        /// </summary>
        private readonly DataGrid metricDataGrid = new DataGrid { IsReadOnly = true };

        public ArtefactDetailPane()
        {
            Content = metricDataGrid;

            if (Globals.EventService != null)
            {
                Globals.EventService.SystemDefinitionSelectionEvent.Subscribe(HandleSystemDefinitionSelectionEvent);
                Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(HandleNamespaceDefinitionSelectionEvent);
                Globals.EventService.TypeDefinitionSelectionEvent.Subscribe(HandleTypeDefinitionSelectionEvent);
            }
        }

        private void HandleSystemDefinitionSelectionEvent(ISystemDefinitionEventArgs eventArgs)
        {
            ShowMetrics(eventArgs.SystemDefinition);
        }

        private void HandleNamespaceDefinitionSelectionEvent(INamespaceDefinitionEventArgs eventArgs)
        {
            ShowMetrics(eventArgs.NamespaceDefinition);
        }

        private void HandleTypeDefinitionSelectionEvent(ITypeDefinitionEventArgs eventArgs)
        {
            ShowMetrics(eventArgs.TypeDefinition);
        }

        /// <summary>
        /// An element that is not an AbstractCodeModelElement, null included, clears the grid
        /// instead of leaving the previous element's metrics on show.
        /// </summary>
        private void ShowMetrics(ICodeModelElement codeModelElement)
        {
            var element = codeModelElement as AbstractCodeModelElement;
            metricDataGrid.ItemsSource = element != null ? MetricDetails.Of(element) : null;
        }

        public string ContentId
        {
            // The full type name is the same for every instance, so it identifies the kind of pane
            // rather than one pane.
            get { return GetType().FullName; }
        }

        public string Title
        {
            get { return "Details"; }
        }

        public string TitleToolTip
        {
            get { return null; }
        }

        public string IconUri
        {
            get { return null; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; }
        }
    }
}
