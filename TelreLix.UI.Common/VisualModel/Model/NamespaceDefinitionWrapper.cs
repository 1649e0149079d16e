/*
 * A namespace wrapped for the views; its sub-items list nested namespaces before types, each
 * wrapped with the same configuration.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using TelreLix.Domain.Model;

    /// <summary>A namespace; its sub-items are its nested namespaces and its types.</summary>
    public class NamespaceDefinitionWrapper : AbstractVisualElementWrapper
    {
        private readonly INamespaceDefinition namespaceDefinition;

        public NamespaceDefinitionWrapper(INamespaceDefinition namespaceDefinition, VisualModelConfiguration configuration)
            : base(namespaceDefinition, configuration)
        {
            this.namespaceDefinition = namespaceDefinition;
        }

        public override IEnumerable<IVisualElement> SubItems
        {
            get
            {
                // The cast makes the first sequence IVisualElement so Concat can append the type
                // wrappers; ToList builds fresh wrappers on each read.
                return namespaceDefinition.NestedNamespaces.Select(n => (IVisualElement)new NamespaceDefinitionWrapper(n, Configuration))
                    .Concat(namespaceDefinition.Types.Select(t => new TypeDefinitionWrapper(t, Configuration))).ToList();
            }
        }
    }
}
