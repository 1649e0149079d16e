/*
 * Carries only the sender of a request to load a FAMIX model, without payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class LoadFamixModelEventArgs : ApplicationEventArgs, ILoadFamixModelEventArgs
    {
        internal LoadFamixModelEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
