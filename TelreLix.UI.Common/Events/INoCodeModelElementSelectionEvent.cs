/*
 * Channel for clearing the selection; subscribers receive plain event data holding only the
 * sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface INoCodeModelElementSelectionEvent
    {
        void Subscribe(Action<IApplicationEventArgs> action);

        void Publish(object sender);
    }
}
