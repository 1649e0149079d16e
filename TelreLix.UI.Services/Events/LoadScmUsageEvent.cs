using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case loading of SCM usage data is requested.
    /// </summary>
    public class LoadScmUsageEvent : PubSubEvent<ILoadScmUsageEventArgs>, ILoadScmUsageEvent
    {
        /// <summary>
        /// Prism keeps this subscription by a weak reference, so the handler's object must be held
        /// elsewhere or it stops receiving events.
        /// </summary>
        public void Subscribe( Action<ILoadScmUsageEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        public void Publish( object sender )
        {
            // The base prefix is required: without it the call binds to this Publish(object)
            // overload and recurses without end.
            base.Publish( new LoadScmUsageEventArgs( sender ) );
        }
    }
}
