/*
 * Builds one graph over a whole system by running the namespace recursion for each of its
 * namespaces, then adds edges once and selects the Tree layout.
 */
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    internal class DependencyGraphFromSystemDefintionBuilder : DependencyGraphFromNamespaceDefintionBuilder
    {
        internal CodeModelGraph BuildGraph(ISystemDefinition systemDefinition)
        {
            foreach (var systemNamespaces in systemDefinition.Namespaces)
            {
                BuildGraphForNamespaceDefinitionRecursively(systemNamespaces);
            }

            AddEdgesToGraph();
            this.LayoutAlgorithmType = "Tree";
            return this.Graph;
        }
    }
}
