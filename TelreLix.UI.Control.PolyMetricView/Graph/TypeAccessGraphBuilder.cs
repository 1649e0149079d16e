/*
 * Builds a star-shaped graph around one type definition. One vertex goes to each type accessing
 * it, with an edge toward the centre, and one to each type it accesses, with an edge away from it.
 * Metrics are computed over the type's Owner before wrapping, and the layout falls back from
 * Sugiyama to Tree when the centre has no neighbours.
 */
using System;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.VisualModel.Model;
using TelreLix.UI.Control.MetricTreemap;

namespace TelreLix.UI.Control.PolyMetricView.Graph
{
    class TypeAccessGraphBuilder : AbstractGraphBuilder
    {
        /// <summary>
        /// Kept in a field because a build can change it. It is never set back, so after a
        /// lone-vertex build the instance keeps using "Tree".
        /// </summary>
        private string layoutAlgorithmType = "Sugiyama";

        internal TypeAccessGraphBuilder(VisualModelConfiguration visualModelConfiguration)
            : base(visualModelConfiguration)
        {
        
        }

        internal override string LayoutAlgorithmType { get { return layoutAlgorithmType; } }

        internal override CodeModelGraph BuildGraphForCodeModelElement(ICodeModelElement codeModelElement)
        {
            if (codeModelElement == null)
                throw new ArgumentNullException("codeModelElement");
            // Any non-type element is rejected before metric or graph work starts.
            if (!(codeModelElement is ITypeDefinition))
                throw new Exception("codeModelElement is not ITypeDefinition");

            var polyMetricsViewerMetricsVisitor = new PolyMetricViewMetricsVisitor("WMC", VisualModelConfiguration);
            polyMetricsViewerMetricsVisitor.VisitElement(codeModelElement.Owner);

            IVisualElement visualElement = WrapTypeDefinition(codeModelElement);

            BuildTypeAccessVerticesForVisualElement(visualElement);
            // A single vertex means no neighbours, and LayoutParameters must be read after this
            // call to see the change.
            if (Graph.VertexCount < 2)
                layoutAlgorithmType = "Tree";
            return Graph;
        }

        private void BuildTypeAccessVerticesForVisualElement(IVisualElement centerTypeVisualElement)
        {
            CodeModelVertex centerVertex = BuildVisualElementVertex(centerTypeVisualElement);
            Graph.AddVertex(centerVertex);
            var centerTypeDefinition = (ITypeDefinition)centerTypeVisualElement.CodeModelElement;
            // Each neighbour is wrapped anew, so a type that both accesses and is accessed by the
            // centre gets two vertices. IDs run from "0" for the centre, through the accessing
            // types, then the accessed ones.
            foreach (ITypeDefinition accessingType in centerTypeDefinition.AccessingTypes)
            {
                CodeModelVertex newVertex = BuildVisualElementVertex(WrapTypeDefinition(accessingType));
                Graph.AddVertex(newVertex);
                var newEdge = new CodeModelEdge("Accessed by Type", newVertex, centerVertex);
                Graph.AddEdge(newEdge);
            }

            foreach (ITypeDefinition accessedType in centerTypeDefinition.AccessedTypes)
            {
                CodeModelVertex newVertex = BuildVisualElementVertex(WrapTypeDefinition(accessedType));
                Graph.AddVertex(newVertex);
                var newEdge = new CodeModelEdge("Accesses Type", centerVertex, newVertex);
                Graph.AddEdge(newEdge);
            }
        }

        private IVisualElement WrapTypeDefinition(ICodeModelElement codeModelElement)
        {
            return VisualElementWrapperBuilder.BuildWrapperForElement(codeModelElement, VisualModelConfiguration);
        }
    }
}
