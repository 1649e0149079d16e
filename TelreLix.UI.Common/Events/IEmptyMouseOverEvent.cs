/*
 * Channel for the empty mouse-over; subscribers receive event data holding only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IEmptyMouseOverEvent
    {
        void Subscribe(Action<IEmptyMouseOverEventArgs> action);

        void Publish(object sender);
    }
}
