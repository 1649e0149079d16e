using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case the mouse is over an empty region.
    /// </summary>
    public class EmptyMouseOverEvent : PubSubEvent<IEmptyMouseOverEventArgs>, IEmptyMouseOverEvent
    {
        /// <summary>
        /// Subscribes someone on the event to the event.
        /// The subscriber is called in the UI thread.
        /// </summary>
        /// <param name="action">the action to be triggered in case the event is published</param>
        public void Subscribe( Action<IEmptyMouseOverEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        public void Publish( object sender )
        {
            base.Publish( new EmptyMouseOverEventArgs( sender ) );
        }
    }
}
