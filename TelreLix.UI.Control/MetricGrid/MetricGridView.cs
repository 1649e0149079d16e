/*
 * Turns each type under the loaded element into a dictionary from metric short name to value text,
 * then builds one text column per short name found and binds the rows to those dictionaries. It
 * reloads on every code model change while FollowEvents is true, which the constructor sets.
 */
namespace TelreLix.UI.Control.MetricGrid
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Data;
    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// A grid of the loaded element's types (rows) with their metric values (columns, by name, from MetricDetails).
    /// </summary>
    [DisplayName("Metric Grid")]
    public class MetricGridView : UserControl, IDocumentPaneContract
    {
        private readonly DataGrid metricDataGrid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true };

        public MetricGridView()
        {
            Content = metricDataGrid;
            FollowEvents = true;

            if (Globals.EventService != null)
                Globals.EventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
        }

        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            if (FollowEvents)
            {
                LoadCodeModelElement(eventArgs.CodeModel);
            }
        }

        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
            // GroupBy keeps the first value per short name, so a repeated name cannot make
            // ToDictionary throw.
            var rows = LoadedNamespaces.Of(codeModelElement)
                .SelectMany(n => n.Types)
                .OfType<AbstractCodeModelElement>()
                .Select(t => MetricDetails.Of(t).GroupBy(d => d.ShortName).ToDictionary(g => g.Key, g => g.First().ValueAsString))
                .ToList();

            // Columns are not generated, so those of the previous load must be removed by hand.
            metricDataGrid.Columns.Clear();
            // Columns follow the order in which names first appear across the rows; a type lacking
            // one of the metrics gets an empty cell there.
            foreach (var name in rows.SelectMany(r => r.Keys).Distinct())
            {
                // The "[name]" path reads the value through the row dictionary's indexer.
                metricDataGrid.Columns.Add(new DataGridTextColumn { Header = name, Binding = new Binding("[" + name + "]") });
            }
            metricDataGrid.ItemsSource = rows;
        }

        public bool FollowEvents { get; set; }

        public string ContentId
        {
            get { return GetType().FullName; }
        }

        public string Title
        {
            get { return "Metric Grid"; }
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
