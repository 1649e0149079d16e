/*
 * Holds four commands, each built once for the same code model element and exposed as an ICommand
 * for the context menu's bindings.
 */
using System.Windows.Input;
using TelreLix.Domain.Model;
using TelreLix.UI.Control.ModelExplorer.Commands;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    /// <summary>The context menu commands of a tree node: open the element in a new view.</summary>
    public class MenuCommandViewModel
    {
        /// <summary>
        /// The commands are created eagerly, so every node carries its own four instances, each
        /// tied to its element.
        /// </summary>
        public MenuCommandViewModel(ICodeModelElement codeModelElement)
        {
            ShowInNewCodeCity = new ShowInNewCodeCityCommand(codeModelElement);
            ShowInNewDependencyView = new ShowInNewDependencyViewCommand(codeModelElement);
            ShowInNewNamespaceMatrixView = new ShowInNewNamespaceMatrixViewCommand(codeModelElement);
            ShowInNewPolymetricView = new ShowInNewPolymetricViewCommand(codeModelElement);
        }

        public ICommand ShowInNewCodeCity { get; private set; }

        public ICommand ShowInNewDependencyView { get; private set; }

        public ICommand ShowInNewNamespaceMatrixView { get; private set; }

        public ICommand ShowInNewPolymetricView { get; private set; }
    }
}
