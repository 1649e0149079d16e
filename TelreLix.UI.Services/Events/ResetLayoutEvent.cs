using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case the layout of the views shall be reset to its origin.
    /// </summary>
    public class ResetLayoutEvent : PubSubEvent<IApplicationEventArgs>, IResetLayoutEvent
    {
        /// <summary>
        /// The base prefix stops the call from binding to this Publish(object) overload, which
        /// would recurse endlessly.
        /// </summary>
        public void Publish( object sender )
        {
            base.Publish( new ApplicationEventArgs( sender ) );
        }


        /// <summary>
        /// Handlers run on the UI thread; Prism keeps only a weak reference, so a dropped
        /// subscriber stops being called.
        /// </summary>
        public void Subscribe( Action<IApplicationEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }
    }
}
