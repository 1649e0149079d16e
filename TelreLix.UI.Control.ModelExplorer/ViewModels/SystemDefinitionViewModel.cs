/*
 * Tree node for a system definition, the level above namespaces. Its children are the system's
 * namespaces sorted by name, each wrapped in a namespace node, and it publishes the system
 * definition when selection changes.
 */
using System.Collections.Generic;
using System.Linq;
using TelreLix.Domain.Model;
using static TelreLix.UI.Common.Globals;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    public class SystemDefinitionViewModel : GenericCodeModelDefinitionViewModel<ISystemDefinition>, ICodeModelElementViewModel
    {
        public SystemDefinitionViewModel(ISystemDefinition systemDefinition) : base(systemDefinition){}

        #region SystemDefinitionViewModel overrides
        public override string IconUri => "/TelreLix.UI.Common;component/Images/icons/system/system32.ico";
        public override string FontSize => "14";

        public ISystemDefinition SystemDefinition => Definition;

        public override ICollection<ICodeModelElementViewModel> Children
        {
            get
            {
                // When Namespaces is null, children stays null and the getter returns null rather
                // than an empty list; the build is retried on every read until Namespaces is set.
                if (children == null && Definition.Namespaces != null)
                {
                    // Cast widens the namespace nodes to the interface type that the children list
                    // holds.
                    children = Definition.Namespaces.OrderBy(c => c.Name).Select(c => new NamespaceDefinitionViewModel(c)).Cast<ICodeModelElementViewModel>().ToList(); ;
                    
                }
                return children;
            }
        }

        #endregion
        protected override void RaiseItemChangedEvent()
        {
            EventService.SystemDefinitionSelectionEvent.Publish(this, Definition);
        }
    }
}
