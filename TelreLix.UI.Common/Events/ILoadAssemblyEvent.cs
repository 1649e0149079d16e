/*
 * Channel for loading an assembly; subscribers receive only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface ILoadAssemblyEvent
    {
        void Subscribe(Action<ILoadAssemblyEventArgs> action);

        void Publish(object sender);
    }
}
