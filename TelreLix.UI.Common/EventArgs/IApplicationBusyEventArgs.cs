/*
 * Busy-state event data: the busy flag and a cancel action.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using System;

    public interface IApplicationBusyEventArgs : IApplicationEventArgs
    {
        bool IsBusy { get; }
        Action Cancel { get; }
    }
}
