/*
 * A graph vertex for one type definition, exposing its name, its interface flag and a drawing
 * opacity that starts fully opaque. It does not override Equals, so QuikGraph tells vertices apart
 * by reference.
 */
using System.Diagnostics;
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    [DebuggerDisplay("{TypeName}")]
    public class CodeModelVertex
    {
        /// <summary>
        /// TypeName, IsInterface and ToString all read through TypeDefinition, so a vertex built
        /// with null fails on their first use.
        /// </summary>
        public CodeModelVertex(ITypeDefinition typeDefinition)
        {
            TypeDefinition = typeDefinition;
            Opacity = 1.0;
        }

        public ITypeDefinition TypeDefinition { get; private set; }

        public string TypeName
        {
            get { return TypeDefinition.Name; }
        }

        public bool IsInterface
        {
            get { return TypeDefinition.IsInterface; }
        }

        // 0.7 for base classes and 0.4 for interfaces that were added as others
        public double Opacity { get; set; }

        public override string ToString()
        {
            return TypeName;
        }
    }
}
