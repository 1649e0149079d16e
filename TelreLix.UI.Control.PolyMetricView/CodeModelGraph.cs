/*
 * Specializes the QuikGraph bidirectional graph for code-model vertices and edges, and each
 * constructor passes its parallel-edge flag and vertex capacity straight to the base.
 */
using System;
using QuikGraph;

namespace TelreLix.UI.Control.PolyMetricView
{
    public class CodeModelGraph : BidirectionalGraph<CodeModelVertex, CodeModelEdge>
    {
        public CodeModelGraph() 
            : base()
        { }

        public CodeModelGraph(bool allowParallelEdges) 
            : base(allowParallelEdges)
        { }

        public CodeModelGraph(bool allowParallelEdges, Int32 vertexCapacity)
            : base(allowParallelEdges, vertexCapacity)
        { }
    }
}
