/*
 * A context-menu command that publishes a request to open a new dependency view for its element.
 * It accepts system, namespace and type definitions; other elements leave it disabled.
 */
using TelreLix.Domain.Model;
using static TelreLix.UI.Common.Globals;
using TelreLix.UI.Common.ViewModel;

namespace TelreLix.UI.Control.ModelExplorer.Commands
{
    public class ShowInNewDependencyViewCommand : AbstractCommand
    {
        private readonly ICodeModelElement codeModelElement;

        public ShowInNewDependencyViewCommand(ICodeModelElement codeModelElement)
        {
            this.codeModelElement = codeModelElement;
        }

        public override bool CanExecute(object parameter)
        {
            return (this.codeModelElement is ISystemDefinition || this.codeModelElement is INamespaceDefinition) || this.codeModelElement is ITypeDefinition;
        }

        public override void Execute(object parameter)
        {
            // The same test as CanExecute guards the publish, so an unsupported element is ignored
            // even when Execute is called directly.
            if ((this.codeModelElement is ISystemDefinition || this.codeModelElement is INamespaceDefinition) || this.codeModelElement is ITypeDefinition)
            {
                EventService.OpenNewDependencyViewEvent.Publish(this, this.codeModelElement);
            }
        }
    }
}
