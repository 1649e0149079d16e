using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case the application doesn't respond for user interaction.
    /// </summary>
    public class ApplicationBusyEvent : PubSubEvent<IApplicationBusyEventArgs>, IApplicationBusyEvent
    {
        /// <summary>
        /// Subscribes someone on the event to the event.
        /// The subscriber is called in the UI thread.
        /// </summary>
        /// <param name="action">the action to be triggered in case the event is published</param>
        public void Subscribe( Action<IApplicationBusyEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// Publishes without a cancel action, so subscribers see a null Cancel.
        /// </summary>
        public void Publish( object sender, bool isBusy )
        {
            Publish( new ApplicationBusyEventArgs( sender, isBusy ) );
        }


        /// <summary>
        /// Use when the busy work can be interrupted; the cancel action is handed to UI-thread
        /// subscribers, who may invoke it to stop the work.
        /// </summary>
        public void PublishFromInterruptible( object sender, bool isBusy, Action cancel )
        {
            Publish( new ApplicationBusyEventArgs( sender, isBusy, cancel ) );
        }
    }
}
