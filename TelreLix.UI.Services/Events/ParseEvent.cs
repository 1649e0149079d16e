using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case the parsing fails or success.
    /// </summary>
    public class ParseEvent : PubSubEvent<IParseEventArgs>, IParseEvent
    {
        /// <summary>
        /// Subscribes someone on the event to the event.
        /// The subscriber is called in the UI thread.
        /// </summary>
        /// <param name="action">the action to be triggered in case the event is published</param>
        public void Subscribe( Action<IParseEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// Wraps the name in ParseEventArgs as given, so null or empty names reach subscribers
        /// unchanged.
        /// </summary>
        public void Publish( object sender, string name )
        {
            Publish( new ParseEventArgs( sender, name ) );
        }
    }
}
