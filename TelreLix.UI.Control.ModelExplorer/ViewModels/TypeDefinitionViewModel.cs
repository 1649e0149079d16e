/*
 * Tree node for a type definition. It looks up its icon per type, draws in a smaller font than
 * namespace and system nodes, and dims stub types. Its children are its nested types sorted by
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using TelreLix.Domain.Model;
using static TelreLix.UI.Common.Globals;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    public class TypeDefinitionViewModel : GenericCodeModelDefinitionViewModel<ITypeDefinition>, ICodeModelElementViewModel
    {
        public TypeDefinitionViewModel(ITypeDefinition typeDefinition) : base(typeDefinition){}

        #region TypeDefinitionViewModel overrides
        /// <summary>
        /// The icon path is looked up again on every read rather than cached.
        /// </summary>
        public override string IconUri => GetIconOfType(Definition);

        private string GetIconOfType(ITypeDefinition type)
        {
            return TypeIconUriSelector.GetIconUriForType(type);
        }

        public override string FontSize => "12";
        public override string Opacity => OpacityValue();
        public ITypeDefinition TypeDefinition => Definition;

        public override ICollection<ICodeModelElementViewModel> Children
        {
            get
            {
                // With no nested types (null), the getter returns null and retries on later reads;
                // once built, the list is cached.
                if (children == null && Definition.NestedTypes != null)
                {
                    children = Definition.NestedTypes.OrderBy(c => c.Name).Select(c => new TypeDefinitionViewModel(c)).Cast<ICodeModelElementViewModel>().ToList();

                }
                return children;
            }
        }
        
        #endregion
        private string OpacityValue()
        {
            // Stub types render at 0.4 opacity so they look faded next to fully defined types at
            // 1.0.
            if (Definition.IsStub) return "0.4";
            return "1.0";
        }
        protected override void RaiseItemChangedEvent()
        {
            // Publishes the type definition with this node as sender.
            EventService.TypeDefinitionSelectionEvent.Publish(this, Definition);
        }
    }
}
