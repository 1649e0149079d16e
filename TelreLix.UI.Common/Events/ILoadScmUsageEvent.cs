/*
 * Channel for loading SCM usage; subscribers receive only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface ILoadScmUsageEvent
    {
        void Subscribe(Action<ILoadScmUsageEventArgs> action);

        void Publish(object sender);
    }
}
