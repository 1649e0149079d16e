/*
 * Channel asking for a new namespace matrix; its payload is typed as any code model element, not
 * only a namespace.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.EventArgs;

    public interface IOpenNewNamespaceMatrixEvent
    {
        void Subscribe(Action<ICodeModelElementDataEventArgs> action);

        void Publish(object sender, ICodeModelElement codeModelElement);
    }
}
