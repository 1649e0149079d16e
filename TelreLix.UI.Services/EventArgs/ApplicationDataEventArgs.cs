/*
 * Base for arguments that carry one payload of type TPayload next to the sender, which subclasses
 * expose through typed read-only properties.
 */
using System;


namespace TelreLix.UI.Services.EventArgs
{
    public abstract class ApplicationDataEventArgs<TPayload> : ApplicationEventArgs
    {
        protected TPayload data;


        internal ApplicationDataEventArgs( object sender, TPayload data )
            : base( sender )
        {
            this.data = data;
        }
    }
}
