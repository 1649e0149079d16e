/*
 * Channel for loading coverage; subscribers receive only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface ILoadCoverageEvent
    {
        void Subscribe(Action<ILoadCoverageEventArgs> action);

        void Publish(object sender);
    }
}
