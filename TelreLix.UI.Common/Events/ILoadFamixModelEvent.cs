/*
 * Channel for loading a FAMIX model; subscribers receive only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface ILoadFamixModelEvent
    {
        void Subscribe(Action<ILoadFamixModelEventArgs> action);

        void Publish(object sender);
    }
}
