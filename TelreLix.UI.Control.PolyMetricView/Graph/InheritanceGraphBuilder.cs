/*
 * Builds an inheritance graph beneath a code-model element. Metrics are computed over the element
 * first. The element is then wrapped, and its visual tree is walked depth-first, with each node
 * marked as a type becoming a vertex. Edges are added only after every vertex exists, linking each
 * type to its base class's vertex, so a base class visited later is still found.
 */
using System.Linq;
using GraphShape.Algorithms.Layout;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.VisualModel.Model;
using TelreLix.UI.Control.MetricTreemap;

namespace TelreLix.UI.Control.PolyMetricView.Graph
{
    class InheritanceGraphBuilder : AbstractGraphBuilder
    {
        internal InheritanceGraphBuilder(VisualModelConfiguration visualModelConfiguration)
            : base(visualModelConfiguration)
        {
        
        }

        internal override string LayoutAlgorithmType { get { return "Tree"; } }

        internal override CodeModelGraph BuildGraphForCodeModelElement(ICodeModelElement codeModelElement)
        {
            var polyMetricsViewerMetricsVisitor = new PolyMetricViewMetricsVisitor("WMC", VisualModelConfiguration);
            polyMetricsViewerMetricsVisitor.VisitElement(codeModelElement);

            IVisualElement visualElement = VisualElementWrapperBuilder.BuildWrapperForElement(codeModelElement, VisualModelConfiguration);

            BuildGraphVerticesForVisualElement(visualElement);
            BuildGraphEdges();

            return Graph;
        }

        /// <summary>
        /// Non-type nodes add no vertex, but their sub-items are still walked, so types nested at
        /// any depth are reached.
        /// </summary>
        private void BuildGraphVerticesForVisualElement(IVisualElement visualElement)
        {
                if (visualElement.IsType)
                {
                    AddVisualElementAsVertexToGraph(visualElement);
                }
                RecurseVisualElementSubItems(visualElement);
        }

        private void RecurseVisualElementSubItems(IVisualElement visualElement)
        {
            foreach (IVisualElement subItem in visualElement.SubItems)
            {
                BuildGraphVerticesForVisualElement(subItem);
            }
        }

        private void AddVisualElementAsVertexToGraph(IVisualElement visualElement)
        {
            Graph.AddVertex(BuildVisualElementVertex(visualElement));
        }

        private void BuildGraphEdges()
        {
            foreach (CodeModelVertex vertex in Graph.Vertices)
            {
                AddBaseClassEdgesToGraph(vertex);
            }
        }

        private void AddBaseClassEdgesToGraph(CodeModelVertex vertex)
        {
            // Vertices match by reference on TypeDefinition. A base class outside the walked tree
            // yields no edge, and each edge runs from the derived type to its base.
            if (vertex.TypeDefinition.BaseClass != null )
            {
                var possibleTargetVertices = Graph.Vertices.Where(v => v.TypeDefinition == vertex.TypeDefinition.BaseClass).ToList();

                if (possibleTargetVertices.Any())
                {
                    CodeModelVertex targetVertex = possibleTargetVertices.First();
                    var newEdge = new CodeModelEdge(vertex.TypeName + " extends " + targetVertex.TypeName, vertex, targetVertex);
                    Graph.AddEdge(newEdge);
                }
            }
        }
    }
}
