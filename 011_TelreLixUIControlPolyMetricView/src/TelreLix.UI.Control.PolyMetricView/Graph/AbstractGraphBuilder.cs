using System;
using GraphSharp.Algorithms.Layout;
using GraphSharp.Algorithms.Layout.Simple.Hierarchical;
using GraphSharp.Algorithms.Layout.Simple.Tree;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.VisualModel.Model;
using TelreLix.UI.Control.MetricTreemap;

namespace TelreLix.UI.Control.PolyMetricView.Graph
{
    abstract class AbstractGraphBuilder
    {
        private int nextVertexId = 0;
        protected readonly CodeModelGraph Graph = new CodeModelGraph();

        protected VisualModelConfiguration VisualModelConfiguration;

        abstract internal string LayoutAlgorithmType { get; }

        private AbstractGraphBuilder()
        {
        }

        protected AbstractGraphBuilder(VisualModelConfiguration visualModelConfiguration)
        {
            VisualModelConfiguration = visualModelConfiguration;
        }

        abstract internal CodeModelGraph BuildGraphForCodeModelElement(ICodeModelElement codeModelElement);

        internal LayoutParametersBase LayoutParameters
        {
            get
            {
                if (LayoutAlgorithmType == "Tree")
                {
                    var parameters = new SimpleTreeLayoutParameters
                    {
                        SpanningTreeGeneration = SpanningTreeGeneration.DFS,
                        Direction = LayoutDirection.BottomToTop,
                        LayerGap = 20,
                        OptimizeWidthAndHeight = false,
                    };
                    return parameters;
                }
                if (LayoutAlgorithmType == "EfficientSugiyama")
                {
                    var parameters = new SugiyamaLayoutParameters
                    {
                        VerticalGap = 100,
                        HorizontalGap = 100,
                        PositionCalculationMethod = PositionCalculationMethodTypes.IndexBased,
                        BaryCenteringByPosition = true,
                        Phase1IterationCount = 12,
                        Phase2IterationCount = 12,
                        Prompting = SugiyamaLayoutParameters.PromptingConstraintType.Compulsory,
                    };
                    return parameters;
                }
                return null;
            }
        }

        protected CodeModelVertex BuildVisualElementVertex(IVisualElement visualElement)
        {
            var vertex = new CodeModelVertex(visualElement)
            {
                ID = GetNextVertexId()
            };
            return vertex;
        }

        protected CodeModelEdge BuildNewGraphEdge(CodeModelVertex from, CodeModelVertex to)
        {
            var edgeName = String.Format("{0}-{1} Connected", from.TypeName, to.TypeName);
            var newEdge = new CodeModelEdge(edgeName, from, to);
            return newEdge;
        }

        private string GetNextVertexId()
        {
            String id = nextVertexId.ToString();
            nextVertexId++;
            return id;
        }
    }
}
