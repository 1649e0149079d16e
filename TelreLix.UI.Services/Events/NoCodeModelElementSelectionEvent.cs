using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case no code model element is selected.
    /// </summary>
    public class NoCodeModelElementSelectionEvent : PubSubEvent<IApplicationEventArgs>, INoCodeModelElementSelectionEvent
    {
        /// <summary>
        /// The sender is wrapped in plain ApplicationEventArgs; base is needed, as a bare call
        /// would pick this overload and recurse.
        /// </summary>
        public void Publish( object sender )
        {
            base.Publish( new ApplicationEventArgs( sender ) );
        }


        /// <summary>
        /// UIThread marshals each handler onto the UI thread; Prism holds the action weakly, so
        /// keep its target alive.
        /// </summary>
        public void Subscribe( Action<IApplicationEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }
    }
}
