/*
 * Channel for loading a solution; subscribers receive only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface ILoadSolutionEvent
    {
        void Subscribe(Action<ILoadSolutionEventArgs> action);

        void Publish(object sender);
    }
}
