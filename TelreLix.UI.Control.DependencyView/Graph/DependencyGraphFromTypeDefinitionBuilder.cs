using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    // the type with its base classes, the types deriving from it and the types implementing it;
    // AddEdgesToGraph adds the interfaces of each
    internal class DependencyGraphFromTypeDefinitionBuilder : AbstractDependencyGraphBuilder
    {
        internal CodeModelGraph BuildGraph(ITypeDefinition typeDefinition)
        {
            // The selected type goes in first, so the vertex cap can never drop it. Object in the
            // base chain is skipped by TryAddTypeDefinitionVertex.
            TryAddTypeDefinitionVertex(typeDefinition);

            for (var baseClass = typeDefinition.BaseClass; baseClass != null; baseClass = baseClass.BaseClass)
            {
                TryAddTypeDefinitionVertex(baseClass);
            }

            foreach (var derivedType in typeDefinition.DerivedTypes)
            {
                TryAddTypeDefinitionVertex(derivedType);
            }

            foreach (var implementingType in typeDefinition.ImplementingTypes)
            {
                TryAddTypeDefinitionVertex(implementingType);
            }

            // Runs after all types are added, and also pulls in the direct interfaces of each one.
            AddEdgesToGraph();
            this.LayoutAlgorithmType = "Tree";
            return this.Graph;
        }
    }
}
