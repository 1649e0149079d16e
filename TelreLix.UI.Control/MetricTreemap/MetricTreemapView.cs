/*
 * Redraws a squarified treemap of the loaded element on a fixed-size canvas at each load, first
 * clearing the previous rectangles. Each load builds a fresh default configuration, runs the
 * metrics visitor over the element, wraps it into visual elements, and asks the producer for
 * placed rectangles, which it adds with the wrapper's colour and description. The Viewbox scales
 * the 1000 by 700 canvas to whatever space the pane has, so layout coordinates stay in canvas
 * units.
 */
namespace TelreLix.UI.Control.MetricTreemap
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.EventArgs;
    using TelreLix.UI.Common.VisualModel.Model;
    using TelreLix.UI.Control.MetricTreemap3D;
    using TelreLix.UI.Control.MetricTreemap3D.Visitor;

    /// <summary>
    /// The 2D metric treemap of the loaded element: the code city's TreeMap3DMetricsVisitor sums the areas and sets each kind's colour range,
    /// the code city's SquarifiedTreemapProducer lays out the visual model, and each rectangle is filled with its visual element's colour.
    /// </summary>
    [DisplayName("Metric Treemap")]
    public class MetricTreemapView : UserControl, IDocumentPaneContract, ITooSmallCallback
    {
        private readonly Canvas treemapCanvas = new Canvas { Width = 1000, Height = 700 };
        private readonly SquarifiedTreemapProducer producer = new SquarifiedTreemapProducer();
        /// <summary>
        /// Shown in the title until the first load sets the root element's name.
        /// </summary>
        private string currentElementName = "default";

        public MetricTreemapView()
        {
            Content = new Viewbox { Child = treemapCanvas };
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
            Dissipate();

            // A new default configuration per load, so this view always draws with the default
            // settings.
            var config = VisualModelConfiguration.CreateDefaultConfiguration();
            // The visitor runs before the wrappers are built and laid out, so the summed areas and
            // colour ranges are in place for them.
            new TreeMap3DMetricsVisitor(config.TypeAreaMetricName, config).VisitElement(codeModelElement);
            var root = VisualElementWrapperBuilder.BuildWrapperForElement(codeModelElement, config);
            currentElementName = root.CodeModelElement.Name;

            var area = new Rect(0, 0, treemapCanvas.Width, treemapCanvas.Height);
            // The view passes itself as the too-small callback; in each result Item1 is the
            // rectangle in canvas units and Item2 the wrapper it belongs to.
            foreach (var placed in producer.ComputeRectangles(root, area, new Thickness(2), this))
            {
                var rectangle = new Rectangle
                    {
                        Width = placed.Item1.Width,
                        Height = placed.Item1.Height,
                        Fill = placed.Item2.VisualModelElement.ColorBrush,
                        Stroke = Brushes.DimGray,
                        StrokeThickness = 0.5,
                        ToolTip = placed.Item2.VisualModelElement.Description
                    };
                // A Canvas positions its children through the attached Left and Top values, not
                // through the rectangle's own properties.
                Canvas.SetLeft(rectangle, placed.Item1.X);
                Canvas.SetTop(rectangle, placed.Item1.Y);
                treemapCanvas.Children.Add(rectangle);
            }
        }

        /// <summary>
        /// Lets go of the drawn rectangles (called by the TreemapDissipator of TelreLix.UI.Services).
        /// </summary>
        public void Dissipate()
        {
            treemapCanvas.Children.Clear();
        }

        public bool RectangleTooSmall { get; set; }

        public bool FollowEvents { get; set; }

        public string ContentId
        {
            get { return GetType().FullName; }
        }

        public string Title
        {
            // The title follows each load, taking the root element's name.
            get { return string.Format("Metric Treemap ({0})", currentElementName); }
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
