/*
 * Builds a graph of every type in a namespace and all its nested namespaces, depth first, then
 * adds inheritance and interface edges and selects the Tree layout.
 */
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    internal class DependencyGraphFromNamespaceDefintionBuilder : AbstractDependencyGraphBuilder
    {
        internal CodeModelGraph BuildGraph(INamespaceDefinition namespaceDefinition)
        {
            BuildGraphForNamespaceDefinitionRecursively(namespaceDefinition);
            AddEdgesToGraph();
            this.LayoutAlgorithmType = "Tree";
            return this.Graph;
        }

        /// <summary>
        /// Duplicates, Object and types beyond the vertex cap are skipped without notice by
        /// TryAddTypeDefinitionVertex.
        /// </summary>
        protected void BuildGraphForNamespaceDefinitionRecursively(INamespaceDefinition namespaceDefinition)
        {
            foreach (var type in namespaceDefinition.Types)
            {
                TryAddTypeDefinitionVertex(type);
            }

            foreach (var subnamespace in namespaceDefinition.NestedNamespaces)
            {
                BuildGraphForNamespaceDefinitionRecursively(subnamespace);
            }
        }
    }
}
