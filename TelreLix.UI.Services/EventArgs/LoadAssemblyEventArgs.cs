/*
 * Carries only the sender of a request to load an assembly, without any payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class LoadAssemblyEventArgs : ApplicationEventArgs, ILoadAssemblyEventArgs
    {
        internal LoadAssemblyEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
