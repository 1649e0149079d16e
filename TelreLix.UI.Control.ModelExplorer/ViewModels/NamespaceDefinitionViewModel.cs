/*
 * Tree node for a namespace definition. Its children list holds nested namespaces followed by the
 * namespace's types, each group sorted by name, and is built on first access. When selection
 * changes, the namespace definition is published on the shared event service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TelreLix.Domain.Model;
using static TelreLix.UI.Common.Globals;
using TelreLix.UI.Common.ViewModel;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    public class NamespaceDefinitionViewModel : GenericCodeModelDefinitionViewModel<INamespaceDefinition>, ICodeModelElementViewModel
    {
        public NamespaceDefinitionViewModel(INamespaceDefinition namespaceDefinition) : base(namespaceDefinition) { }

        #region NamespaceDefinitionViewModel overrides

        public override string IconUri => "/TelreLix.UI.Common;component/Images/icons/namespace/namespace32.ico";
        public override string FontSize => "14";
        public INamespaceDefinition NamespaceDefinition => Definition;
        /// <summary>
        /// The list is cached in the inherited children field, so changes to the definition after
        /// the first read do not appear.
        /// </summary>
        public override ICollection<ICodeModelElementViewModel> Children
        {
            get
            {
                if (children == null)
                {
                    var childrenList = new List<ICodeModelElementViewModel>();
                    if (Definition.NestedNamespaces != null)
                    {
                        // Nested namespaces are added before types; for example, namespaces "b"
                        // and "a" plus type "Z" give a, b, Z.
                        childrenList.AddRange(Definition.NestedNamespaces.OrderBy(c => c.Name).Select(c => new NamespaceDefinitionViewModel(c)));
                    }
                    // A null collection is skipped, so a namespace with neither still gets an
                    // empty list rather than null.
                    if (Definition.Types != null)
                    {
                        childrenList.AddRange(Definition.Types.OrderBy(c => c.Name).Select(c => new TypeDefinitionViewModel(c)));
                    }
                    children = childrenList;
                }
                return children;
            }
        }

        #endregion
        protected override void RaiseItemChangedEvent()
        {
            // This node is the sender and the namespace definition is the payload.
            EventService.NamespaceDefinitionSelectionEvent.Publish(this, Definition);
        }
    }
}
