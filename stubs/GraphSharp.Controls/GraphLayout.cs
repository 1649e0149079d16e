// Stand-in for GraphSharp.Controls (Graph#'s WPF controls; served by no registry): only the members TelreLix calls.
// GraphLayout builds a VertexControl per vertex and a line per edge, measures the vertices and lets GraphShape's
// layout algorithm (chosen by LayoutAlgorithmType, e.g. "Tree" or "Sugiyama") place them.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using GraphShape.Algorithms.Layout;
using QuikGraph;

namespace GraphSharp.Controls
{
    public class GraphLayout<TVertex, TEdge, TGraph> : GraphCanvas
        where TVertex : class
        where TEdge : IEdge<TVertex>
        where TGraph : class, IBidirectionalGraph<TVertex, TEdge>
    {
        public static readonly DependencyProperty GraphProperty = DependencyProperty.Register(
            "Graph", typeof(TGraph), typeof(GraphLayout<TVertex, TEdge, TGraph>), new PropertyMetadata(null, OnGraphChanged));

        public static readonly DependencyProperty LayoutAlgorithmTypeProperty = DependencyProperty.Register(
            "LayoutAlgorithmType", typeof(string), typeof(GraphLayout<TVertex, TEdge, TGraph>), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty LayoutParametersProperty = DependencyProperty.Register(
            "LayoutParameters", typeof(ILayoutParameters), typeof(GraphLayout<TVertex, TEdge, TGraph>), new PropertyMetadata(null, OnLayoutChanged));

        private readonly Dictionary<TVertex, VertexControl> vertexControls = new Dictionary<TVertex, VertexControl>();
        private readonly Dictionary<TEdge, Line> edgeLines = new Dictionary<TEdge, Line>();
        private bool layoutNeeded;

        public TGraph Graph
        {
            get { return (TGraph)GetValue(GraphProperty); }
            set { SetValue(GraphProperty, value); }
        }

        public string LayoutAlgorithmType
        {
            get { return (string)GetValue(LayoutAlgorithmTypeProperty); }
            set { SetValue(LayoutAlgorithmTypeProperty, value); }
        }

        public ILayoutParameters LayoutParameters
        {
            get { return (ILayoutParameters)GetValue(LayoutParametersProperty); }
            set { SetValue(LayoutParametersProperty, value); }
        }

        private static void OnGraphChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var layout = (GraphLayout<TVertex, TEdge, TGraph>)d;
            layout.CreateControls();
            layout.RequestLayout();
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GraphLayout<TVertex, TEdge, TGraph>)d).RequestLayout();
        }

        private void RequestLayout()
        {
            layoutNeeded = true;
            InvalidateMeasure();
        }

        private void CreateControls()
        {
            Children.Clear();
            vertexControls.Clear();
            edgeLines.Clear();
            if (Graph == null)
                return;

            // edges first, so that the vertices are drawn above them
            foreach (TEdge edge in Graph.Edges)
            {
                // Each edge is a plain gray Line that ComputeLayout positions, not an EdgeControl
                // as in Graph#, so edge templates and styles aimed at EdgeControl do not apply in
                // this stub.
                var line = new Line { Stroke = Brushes.Gray, StrokeThickness = 1 };
                edgeLines[edge] = line;
                Children.Add(line);
            }
            foreach (TVertex vertex in Graph.Vertices)
            {
                var control = new VertexControl { Vertex = vertex };
                vertexControls[vertex] = control;
                Children.Add(control);
            }
        }

        // The vertices must be measured before the layout can run, so it runs inside the measure pass.
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = base.MeasureOverride(availableSize);
            if (!layoutNeeded || Graph == null || Graph.VertexCount == 0)
                return size;

            layoutNeeded = false;
            if (!ComputeLayout())
                return size;
            return base.MeasureOverride(availableSize);
        }

        private bool ComputeLayout()
        {
            var sizes = new Dictionary<TVertex, GraphShape.Size>();
            foreach (KeyValuePair<TVertex, VertexControl> pair in vertexControls)
                sizes[pair.Key] = new GraphShape.Size(pair.Value.DesiredSize.Width, pair.Value.DesiredSize.Height);

            var context = new LayoutContext<TVertex, TEdge, TGraph>(Graph, new Dictionary<TVertex, GraphShape.Point>(), sizes, LayoutMode.Simple);
            var factory = new StandardLayoutAlgorithmFactory<TVertex, TEdge, TGraph>();
            if (LayoutAlgorithmType == null || !factory.IsValidAlgorithm(LayoutAlgorithmType))
                return false;

            ILayoutAlgorithm<TVertex, TEdge, TGraph> algorithm = factory.CreateAlgorithm(LayoutAlgorithmType, context, LayoutParameters);
            algorithm.Compute();

            // GraphShape gives the centres of the vertices; GraphCanvas places top-left corners
            var centres = new Dictionary<TVertex, Point>();
            foreach (KeyValuePair<TVertex, GraphShape.Point> pair in algorithm.VerticesPositions)
            {
                VertexControl control = vertexControls[pair.Key];
                centres[pair.Key] = new Point(pair.Value.X, pair.Value.Y);
                SetX(control, pair.Value.X - control.DesiredSize.Width / 2);
                SetY(control, pair.Value.Y - control.DesiredSize.Height / 2);
            }

            foreach (KeyValuePair<TEdge, Line> pair in edgeLines)
            {
                Point source = centres[pair.Key.Source], target = centres[pair.Key.Target];
                double left = System.Math.Min(source.X, target.X), top = System.Math.Min(source.Y, target.Y);
                SetX(pair.Value, left);
                SetY(pair.Value, top);
                pair.Value.X1 = source.X - left;
                pair.Value.Y1 = source.Y - top;
                pair.Value.X2 = target.X - left;
                pair.Value.Y2 = target.Y - top;
            }
            return true;
        }
    }
}
