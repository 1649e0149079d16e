/*
 * Base for the dependency graph builders: subclasses add type vertices through
 * TryAddTypeDefinitionVertex and then call AddEdgesToGraph, which links each vertex to its base
 * class and to its directly implemented interfaces, adding missing target types as faded vertices
 * along the way. Vertices are matched by full qualified name, generic instances collapse to their
 * generic type, and TryAddTypeDefinitionVertex refuses types named Object. The LayoutAlgorithmType
 * string set by the subclass selects which parameter object LayoutParameters creates.
 */
using System.Collections.Generic;
using System.Linq;
using GraphShape.Algorithms.Layout;
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView.Graph
{
    internal abstract partial class AbstractDependencyGraphBuilder
    {
        /// <summary>
        /// Once the graph holds this many vertices, TryAddTypeDefinitionVertex returns null, so
        /// further types are dropped and edges to them are not drawn.
        /// </summary>
        private const int MaxVertexCount = 5000;

        /// <summary>
        /// A builder accumulates into this one graph across calls, so the view model creates a new
        /// builder for each build.
        /// </summary>
        private CodeModelGraph graph = new CodeModelGraph(true);

        protected AbstractDependencyGraphBuilder()
        {
        }

        internal CodeModelGraph Graph
        {
            get { return graph; }
        }

        internal string LayoutAlgorithmType { get; set; }

        /// <summary>
        /// Creates a new parameter object on every read; any name other than Tree or Sugiyama,
        /// including null before a build, gives null.
        /// </summary>
        internal LayoutParametersBase LayoutParameters
        {
            get
            {
                if (this.LayoutAlgorithmType == "Tree")
                {
                    return new SimpleTreeLayoutParameters
                    {
                        SpanningTreeGeneration = SpanningTreeGeneration.BFS,
                        Direction = LayoutDirection.BottomToTop,
                        LayerGap = 200,
                    };
                }
                else if (this.LayoutAlgorithmType == "Sugiyama")
                {
                    return new SugiyamaLayoutParameters
                    {
                        LayerGap = 1000,
                        SliceGap = 300,
                    };
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// The vertex list is copied first because the edge methods add vertices while this loop
        /// runs; only vertices present now get their own base class and interface edges, so newly
        /// added target types are not expanded further.
        /// </summary>
        protected void AddEdgesToGraph()
        {
            var graphVertexList = Graph.Vertices.ToList();

            foreach (var vertex in graphVertexList)
            {
                AddBaseClassEdgesToGraph(vertex);
                AddInterfaceEdgesToGraph(vertex);
            }
        }

        /// <summary>
        /// A generic base instance is mapped to its generic type, so all instantiations share one
        /// vertex; if no vertex with that name exists one is added, and when the cap or the Object
        /// rule prevents that, no edge is drawn. The edge label reads "A extends B".
        /// </summary>
        protected void AddBaseClassEdgesToGraph(CodeModelVertex vertex)
        {
            // C# allows inheritance only from one class, so only one BaseType is possible
            if (vertex.TypeDefinition.BaseClass != null)
            {
                ITypeDefinition baseClass = vertex.TypeDefinition.BaseClass;
                if (baseClass.IsGenericTypeInstance)
                {
                    baseClass = baseClass.GenericType;
                }

                var baseTypeVertex = Graph.Vertices.FirstOrDefault(v => v.TypeDefinition.FullQualifiedName == baseClass.FullQualifiedName);
                if (baseTypeVertex == null)
                {
                    baseTypeVertex = TryAddTypeDefinitionVertex(baseClass); // wird vorher nach dem BaseType in den Graph aufgenommen
                    System.Diagnostics.Debug.WriteLine("added BaseClass" + baseClass.FullQualifiedName);
                    if (baseTypeVertex != null) baseTypeVertex.Opacity = 0.7; // shows the baseclasses (others) in the diagram
                }

                if (baseTypeVertex != null)
                {
                    this.Graph.AddEdge(new CodeModelEdge(vertex.TypeName + " extends " + baseTypeVertex.TypeName, vertex, baseTypeVertex));
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("Vertex not found in AddBaseClassEdgesToGraph");
                }
            }
        }

        /// <summary>
        /// Interfaces that one of the listed interfaces itself implements are removed first, so an
        /// edge is drawn only to interfaces not reachable another way. Example: a class listing
        /// IList and ICollection, where IList's ImplementedInterfaces contains ICollection, gets
        /// only the IList edge. Matching uses the list's equality on the definition objects, not
        /// their names.
        /// </summary>
        protected void AddInterfaceEdgesToGraph(CodeModelVertex sourceVertex)
        {
            if (sourceVertex.TypeDefinition.ImplementedInterfaces == null) return;

            var implInterfaces = sourceVertex.TypeDefinition.ImplementedInterfaces.ToList(); // list of interfaces from the vertex

            var implInterfaceInterfaces = new List<ITypeDefinition>(); // list of interfaces that inherit from the interface
            foreach (var sourceImplementedInterface in implInterfaces) // alle implementierten interfaces
                if (sourceImplementedInterface.ImplementedInterfaces != null)
                    implInterfaceInterfaces.AddRange(sourceImplementedInterface.ImplementedInterfaces);

            // suche nach doppeltem Eintrag und lösche ihn - das interface kann man in einer anderen Art und weise erreichen
            foreach (var implInterfaceInterface in implInterfaceInterfaces)
            {
                if (implInterfaces.Contains(implInterfaceInterface))
                {
                    implInterfaces.Remove(implInterfaceInterface);
                }
            }

            foreach (var sourceImplementedInterface in implInterfaces)
            {
                var implementedInterface = sourceImplementedInterface;
                if (implementedInterface.IsGenericTypeInstance)
                {
                    implementedInterface = implementedInterface.GenericType;
                }

                var interfaceVertex = Graph.Vertices
                    .FirstOrDefault(v => v.TypeDefinition.FullQualifiedName == implementedInterface.FullQualifiedName);
                // Missing interfaces are added the same way as base classes, but at opacity 0.4
                // instead of 0.7.
                if (interfaceVertex == null)
                {
                    interfaceVertex = TryAddTypeDefinitionVertex(implementedInterface);
                    if (interfaceVertex != null) interfaceVertex.Opacity = 0.4; // others (interfaces) shown in fading manner
                }

                if (interfaceVertex != null)
                {
                    // Interfaces inheriting interfaces are labelled "extends", classes and other
                    // types "implements".
                    if (sourceVertex.IsInterface)
                        this.Graph.AddEdge(new CodeModelEdge(sourceVertex.TypeName + " extends " + interfaceVertex.TypeName, sourceVertex, interfaceVertex));
                    else
                        this.Graph.AddEdge(new CodeModelEdge(sourceVertex.TypeName + " implements " + interfaceVertex.TypeName, sourceVertex, interfaceVertex));
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("Vertex not found in AddInterfaceEdgesToGraph");
                }
            }
        }

        /// <summary>
        /// Debug output only: for each type in the interface owner's type group, writes a line when
        /// more than one entry shares its full qualified name; no state changes.
        /// </summary>
        private void ExecuteMadSearch(ITypeDefinition sourceImplementedInterface)
        {
            if (sourceImplementedInterface.Owner == null)
            {
                System.Diagnostics.Debug.WriteLine("Null Owner: {0}", sourceImplementedInterface.FullQualifiedName);
            }
            else
            {
                var typesInNamespace = sourceImplementedInterface.Owner.TypeGroup.ToList();
                foreach (var type in typesInNamespace)
                {
                    var items = sourceImplementedInterface.Owner.TypeGroup.Where(c => c.FullQualifiedName == type.FullQualifiedName);
                    var count = items.Count();
                    if (count > 1)
                    {
                        System.Diagnostics.Debug.WriteLine("Owner {0}, Count={1} for {2}", sourceImplementedInterface.Owner.Name, count, sourceImplementedInterface.FullQualifiedName);
                    }
                }
            }
        }

        // for adding Vertex to the graph and use the type definition for data
        protected CodeModelVertex TryAddTypeDefinitionVertex(ITypeDefinition typeDefinition) // kann kein leerer Vertex hinzugefügt werden, VertexDefin ist bereits an der ersten Stelle natürlich da, kann nicht nachträglich geänder werden
        {
            // The collapse happens before the checks, so the duplicate check compares the generic
            // type's name.
            if (typeDefinition.IsGenericTypeInstance)
            {
                typeDefinition = typeDefinition.GenericType;
            }

            // Adds only below the cap, when the name is not Object and no vertex has the same full
            // qualified name; otherwise returns null, which callers treat as no vertex to link to.
            if (this.Graph.VertexCount < MaxVertexCount && typeDefinition.Name != "Object" && (this.Graph.Vertices.All(c => c.TypeDefinition.FullQualifiedName != typeDefinition.FullQualifiedName)))
                return AddTypeDefinitionVertex(typeDefinition);

            return null;
        }
    }
}
