/*
 * Holds the graph, layout algorithm name and layout parameters that the view binds to, raising a
 * change only when a value actually differs. BuildGraphForCodeModelElement picks a builder by
 * element kind: a type gets a type-access graph, while a code model, system or namespace gets an
 * inheritance graph. Other kinds leave all three properties unchanged. The configuration is stored
 * by reference and handed out only as a deep copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using QuikGraph;
using GraphShape.Algorithms.Layout;


using TelreLix.UI.Common;
using TelreLix.UI.Common.VisualModel;
using TelreLix.UI.Common.VisualModel.Model;

using TelreLix.Domain.Model;

using log4net;
using TelreLix.UI.Control.PolyMetricView.Graph;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.UI.Control.PolyMetricView
{
    public class PolyMetricViewModel : Common.ViewModel.ViewModelBase
    {
        private VisualModelConfiguration config;

        private String layoutAlgorithmType;
        private LayoutParametersBase layoutParameters;
        private CodeModelGraph graph;

        public PolyMetricViewModel()
        {
        }

        public String LayoutAlgorithmType
        {
            get
            {
                return layoutAlgorithmType;
            }
            set
            {
                // String comparison is by value, so setting the same name again raises nothing.
                if (layoutAlgorithmType != value)
                {
                    layoutAlgorithmType = value;
                    RaisePropertyChanged(() => LayoutAlgorithmType);
                }
            }
        }

        public LayoutParametersBase LayoutParameters
        {
            get
            {
                return layoutParameters;
            }
            set
            {
                // Compared by reference; a new parameters object with equal values still raises a
                // change.
                if (layoutParameters != value)
                {
                    layoutParameters = value;
                    RaisePropertyChanged(() => LayoutParameters);
                }
            }
        }

        public CodeModelGraph Graph
        {
            get
            {
                return graph;
            }
            set
            {
                if (graph != value)
                {
                    graph = value;
                    RaisePropertyChanged(() => this.Graph);
                }
            }
        }
        
        internal VisualModelConfiguration GetConfiguration()
        {
            // Callers edit a copy, so their changes reach the stored config only if they are
            // passed back through SetConfiguration.
            return config.GetDeepCopy();
        }

        internal void SetConfiguration(VisualModelConfiguration configuration)
        {
            // No copy is made, so later changes to the caller's object show up in subsequent
            // builds.
            config = configuration;
        }

        internal void BuildGraphForCodeModelElement(ICodeModelElement codeModelElement)
        {
            if (codeModelElement == null)
                throw new ArgumentNullException("codeModelElement");

            // Types are tested first, so an element that is also one of the container kinds gets
            // the type-access graph.
            if (codeModelElement is ITypeDefinition)
            {
                BuildTypeAccessGraph(codeModelElement);
            }
            // codemodel or system?
            else if (codeModelElement is ICodeModel || codeModelElement is ISystemDefinition || codeModelElement is INamespaceDefinition)
            {
                BuildInheritanceGraph(codeModelElement);
            }
        }

        private void BuildTypeAccessGraph(ICodeModelElement codeModelElement)
        {
            var builder = new TypeAccessGraphBuilder(config);
            var graph = builder.BuildGraphForCodeModelElement(codeModelElement);
            // Layout properties are copied from the builder after the build, and Graph is set last
            // in both builders, so bindings see the new layout choice before the new graph.
            this.LayoutAlgorithmType = builder.LayoutAlgorithmType;
            this.LayoutParameters = builder.LayoutParameters;
            this.Graph = graph;
        }

        private void BuildInheritanceGraph(ICodeModelElement codeModelElement)
        {
            var builder = new InheritanceGraphBuilder(config);
            // Here the layout properties are read before the build runs, unlike in
            // BuildTypeAccessGraph.
            this.LayoutAlgorithmType = builder.LayoutAlgorithmType;
            this.LayoutParameters = builder.LayoutParameters;
            this.Graph = builder.BuildGraphForCodeModelElement(codeModelElement);
        }
    }
}
