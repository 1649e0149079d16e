/*
 * Carries only the sender when the mouse is over an empty region, with no payload.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class EmptyMouseOverEventArgs : ApplicationEventArgs, IEmptyMouseOverEventArgs
    {
        internal EmptyMouseOverEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
