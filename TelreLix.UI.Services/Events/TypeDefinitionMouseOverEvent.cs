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
    /// Application event that fires in case the mouse is over a type of which the type definition is specified.
    /// </summary>
    public class TypeDefinitionMouseOverEvent : PubSubEvent<ITypeDefinitionEventArgs>, ITypeDefinitionMouseOverEvent
    {
        /// <summary>
        /// Handlers are marshalled to the UI thread. Prism holds the action weakly, so keep the
        /// subscriber alive.
        /// </summary>
        public void Subscribe( Action<ITypeDefinitionEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }


        /// <summary>
        /// Published on mouse-over, so keep handlers short.
        /// </summary>
        public void Publish( object sender, ITypeDefinition typeDefinition )
        {
            Publish( new TypeDefinitionEventArgs( sender, typeDefinition ) );
        }
    }
}
