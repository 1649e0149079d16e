using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;

using TelreLix.Domain.Model;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case some interested party wants to change the current code model.
    /// </summary>
    public class CodeModelChangedEvent : PubSubEvent<ICodeModelChangedEventArgs>, ICodeModelChangedEvent
    {
        /// <summary>
        /// Handlers run on the UI thread even when Publish is called from a background thread.
        /// Prism holds the action only weakly here.
        /// </summary>
        public void Subscribe( Action<ICodeModelChangedEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// The code model is forwarded as given; a null code model is published too.
        /// </summary>
        public void Publish( object sender, ICodeModel codeModel )
        {
            Publish( new CodeModelChangedEventArgs( sender, codeModel ) );
        }
    }
}
