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
    /// Application event that fires in case a namespace of which the namespace definition is specified is selected.
    /// </summary>
    public class NamespaceDefinitionSelectionEvent : PubSubEvent<INamespaceDefinitionEventArgs>,
                                                     INamespaceDefinitionSelectionEvent
    {
        /// <summary>
        /// Handlers are marshalled to the UI thread, so they may update controls directly. The
        /// subscription is weak.
        /// </summary>
        public void Subscribe( Action<INamespaceDefinitionEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// The definition is passed through unchecked; subscribers must tolerate null.
        /// </summary>
        public void Publish( object sender, INamespaceDefinition namespaceDefinition )
        {
            Publish( new NamespaceDefinitionEventArgs( sender, namespaceDefinition ) );
        }
    }
}
