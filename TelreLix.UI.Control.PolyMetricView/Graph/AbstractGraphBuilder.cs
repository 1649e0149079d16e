/*
 * Base for builders that turn a code-model element into a CodeModelGraph for display. Each builder
 * owns one graph and one vertex counter, so repeated builds on the same instance accumulate
 * vertices and keep numbering upward. Subclasses fill the graph and name a layout algorithm, which
 * LayoutParameters maps to GraphShape settings.
 */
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

        /// <summary>
        /// Blocks construction without a configuration.
        /// </summary>
        private AbstractGraphBuilder()
        {
        }

        protected AbstractGraphBuilder(VisualModelConfiguration visualModelConfiguration)
        {
            VisualModelConfiguration = visualModelConfiguration;
        }

        abstract internal CodeModelGraph BuildGraphForCodeModelElement(ICodeModelElement codeModelElement);

        /// <summary>
        /// Only "Tree" and "Sugiyama" are recognised, and any other name gives null. The name is
        /// read on every access, so a builder that switches it after building gets matching
        /// parameters.
        /// </summary>
        internal LayoutParametersBase LayoutParameters
        {
            get
            {
                if (LayoutAlgorithmType == "Tree")
                {
                    return new SimpleTreeLayoutParameters
                    {
                        SpanningTreeGeneration = SpanningTreeGeneration.DFS,
                        Direction = LayoutDirection.BottomToTop,
                        LayerGap = 20,
                    };
                }
                if (LayoutAlgorithmType == "Sugiyama")
                {
                    return new SugiyamaLayoutParameters
                    {
                        LayerGap = 100,
                        SliceGap = 100,
                    };
                }
                return null;
            }
        }

        protected CodeModelVertex BuildVisualElementVertex(IVisualElement visualElement)
        {
            return new CodeModelVertex(visualElement)
            {
                ID = GetNextVertexId()
            };
        }

        protected CodeModelEdge BuildNewGraphEdge(CodeModelVertex from, CodeModelVertex to)
        {
            var edgeName = String.Format("{0}-{1} Connected", from.TypeName, to.TypeName);
            return new CodeModelEdge(edgeName, from, to);
        }

        /// <summary>
        /// Hands out "0", "1", "2" and so on, in creation order.
        /// </summary>
        private string GetNextVertexId()
        {
            String id = nextVertexId.ToString();
            nextVertexId++;
            return id;
        }
    }
}
