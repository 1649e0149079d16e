/*
 * Carries only the sender of a request to load a solution, without any payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class LoadSolutionEventArgs : ApplicationEventArgs, ILoadSolutionEventArgs
    {
        internal LoadSolutionEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
