/*
 * Wraps a type definition in a new vertex, adds it to the shared Graph and returns it. Vertices
 * compare by reference, so two calls for one type give two vertices.
 */
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    internal abstract partial class AbstractDependencyGraphBuilder
    {
        private CodeModelVertex AddTypeDefinitionVertex(ITypeDefinition typeDefinition)
        {
            var vertex = new CodeModelVertex(typeDefinition);
            this.Graph.AddVertex(vertex);
            return vertex;
        }
    }
}
