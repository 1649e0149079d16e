/*
 * A context-menu command that asks, through the shared event service, for a new code city view of
 * the element it was built with. It is enabled only for namespace or system definitions.
 */
using TelreLix.Domain.Model;
using static TelreLix.UI.Common.Globals;
using TelreLix.UI.Common.ViewModel;

namespace TelreLix.UI.Control.ModelExplorer.Commands
{
    public class ShowInNewCodeCityCommand : AbstractCommand
    {
        private readonly ICodeModelElement codeModelElement;

        public ShowInNewCodeCityCommand(ICodeModelElement codeModelElement)
        {
            this.codeModelElement = codeModelElement;
        }

        public override bool CanExecute(object parameter)
        {
            return this.codeModelElement is INamespaceDefinition || this.codeModelElement is ISystemDefinition;
        }

        public override void Execute(object parameter)
        {
            // The check is repeated here so that a direct call for any other element type
            // publishes nothing.
            if (this.codeModelElement is INamespaceDefinition || this.codeModelElement is ISystemDefinition)
            {
                EventService.OpenNewCodeCityEvent.Publish(this, this.codeModelElement);
            }
        }
    }
}
