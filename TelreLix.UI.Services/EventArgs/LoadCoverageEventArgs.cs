/*
 * Carries only the sender of a request to load coverage data, without payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class LoadCoverageEventArgs : ApplicationEventArgs, ILoadCoverageEventArgs
    {
        internal LoadCoverageEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
