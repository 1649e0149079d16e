/*
 * Carries a busy flag and, optionally, an action that interrupts the busy work. The flag is stored
 * in the inherited data field, and IsBusy reads it back.
 */
using System;

using TelreLix.UI.Common;
using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class ApplicationBusyEventArgs : ApplicationDataEventArgs<bool>, IApplicationBusyEventArgs
    {
        private readonly Action cancel;


        /// <summary>
        /// Leaves cancel null, so Cancel returns null for work that cannot be interrupted.
        /// </summary>
        public ApplicationBusyEventArgs( object sender, bool isBusy )
            : base( sender, isBusy )
        {
        }


        public ApplicationBusyEventArgs( object sender, bool isBusy, Action cancel )
            : base( sender, isBusy )
        {
            this.cancel = cancel;
        }


        public bool IsBusy
        {
            get
            {
                return data;
            }
        }


        public Action Cancel
        {
            get
            {
                return cancel;
            }
        }
    }
}
