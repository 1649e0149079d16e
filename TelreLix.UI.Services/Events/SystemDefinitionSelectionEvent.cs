using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.Events;
using TelreLix.UI.Services.EventArgs;

using TelreLix.Domain.Model;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case a system of which the system definition is specified is selected.
    /// </summary>
    public class SystemDefinitionSelectionEvent : PubSubEvent<ISystemDefinitionEventArgs>,
                                                  ISystemDefinitionSelectionEvent
    {
        /// <summary>
        /// Handlers run on the UI thread even if selection is published elsewhere. The subscription
        /// is weak.
        /// </summary>
        public void Subscribe( Action<ISystemDefinitionEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// The definition is forwarded unchecked; null is published as well.
        /// </summary>
        public void Publish( object sender, ISystemDefinition systemDefinition )
        {
            Publish( new SystemDefinitionEventArgs( sender, systemDefinition ) );
        }
    }
}
