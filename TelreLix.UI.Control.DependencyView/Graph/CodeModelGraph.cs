/*
 * A bidirectional QuikGraph of type vertices and ID-carrying edges, where the caller decides
 * whether parallel edges are allowed.
 */
using QuikGraph;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    public class CodeModelGraph : BidirectionalGraph<CodeModelVertex, CodeModelEdge>
    {
        public CodeModelGraph(bool allowParallelEdges)
            : base(allowParallelEdges)
        { }
    }
}
