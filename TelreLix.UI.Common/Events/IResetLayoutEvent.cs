/*
 * Layout reset channel; subscribers receive plain event data holding only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IResetLayoutEvent
    {
        void Subscribe(Action<IApplicationEventArgs> action);

        void Publish(object sender);
    }
}
