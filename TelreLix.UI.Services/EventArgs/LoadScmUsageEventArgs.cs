/*
 * Carries only the sender of a request to load SCM usage data, without payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class LoadScmUsageEventArgs : ApplicationEventArgs, ILoadScmUsageEventArgs
    {
        internal LoadScmUsageEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
