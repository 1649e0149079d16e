/*
 * Busy-state channel: Publish sets busy or idle, and PublishFromInterruptible also hands
 * subscribers a cancel action.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IApplicationBusyEvent
    {
        void Subscribe(Action<IApplicationBusyEventArgs> action);

        void Publish(object sender, bool isBusy);

        void PublishFromInterruptible(object sender, bool isBusy, Action cancel);
    }
}
