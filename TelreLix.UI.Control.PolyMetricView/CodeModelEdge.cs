/*
 * A QuikGraph edge between two of this namespace's CodeModelVertex objects, with a string ID fixed
 * at construction.
 */
using QuikGraph;

namespace TelreLix.UI.Control.PolyMetricView
{
    public class CodeModelEdge : Edge<CodeModelVertex>
    {
        public CodeModelEdge(string id, CodeModelVertex source, CodeModelVertex target)
            : base(source, target)
        {
            ID = id;
        }

        public string ID { get; private set; }
    }
}
