/*
 * Holds the object that raised an application event and returns it through Sender. Only this
 * assembly can set it, once, at construction.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class ApplicationEventArgs : IApplicationEventArgs
    {
        public object Sender
        {
            get
            {
                return sender;
            }
        }


        internal ApplicationEventArgs( object sender )
        {
            this.sender = sender;
        }


        private ApplicationEventArgs()
        {
        }


        private readonly object sender;
    }
}
