using System;
using GraphShape.Algorithms.Layout;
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
                    };
                    return parameters;
                }
                if (LayoutAlgorithmType == "Sugiyama")
                {
                    var parameters = new SugiyamaLayoutParameters
                    {
                        LayerGap = 100,
                        SliceGap = 100,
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
