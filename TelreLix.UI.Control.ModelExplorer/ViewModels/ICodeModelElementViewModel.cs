/*
 * The contract every model-explorer tree node implements: display text, icon path, font size and
 * opacity as strings, child nodes, selection and expansion state, menu commands, and selection by
 * code model element.
 */
using TelreLix.Domain.Model;
using System.Collections.Generic;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    public interface ICodeModelElementViewModel
    {
        string Header { get; }

        string IconUri { get; }

        string FontSize { get; }

        string Opacity { get; }

        ICollection<ICodeModelElementViewModel> Children { get; }

        bool IsSelected { get; set; }

        bool IsExpanded { get; set; }

        MenuCommandViewModel MenuCommands { get; }

        bool TrySelect(ICodeModelElement codeModelElement, bool raiseEvent);

        bool TrySelectSingle(ICodeModelElement codeModelElement, bool raiseEvent);

        void TryDeSelect();
    }
}
