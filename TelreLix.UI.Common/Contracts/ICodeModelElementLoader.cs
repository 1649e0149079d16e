/*
 * Lets a pane receive the code model element it should show.
 */
namespace TelreLix.UI.Common.Contracts
{
    using TelreLix.Domain.Model;

    public interface ICodeModelElementLoader
    {
        void LoadCodeModelElement(ICodeModelElement codeModelElement);
    }
}
