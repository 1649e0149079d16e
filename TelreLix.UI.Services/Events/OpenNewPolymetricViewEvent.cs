using System;

using Microsoft.Practices.Prism.PubSubEvents;

using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Services.EventArgs;

using TelreLix.Domain.Model;


namespace TelreLix.UI.Services.Events
{
    /// <summary>
    /// Application event that fires in case a new polymetric view shall be created with a specified code model element.
    /// </summary>
    public class OpenNewPolymetricViewEvent : PubSubEvent<ICodeModelElementDataEventArgs>,
                                              IOpenNewPolymetricViewEvent
    {
        /// <summary>
        /// The element is forwarded unchanged; subscribers must tolerate null.
        /// </summary>
        public void Publish( object sender, ICodeModelElement codeModelElement )
        {
            Publish( new CodeModelElementDataEventArgs( sender, codeModelElement ) );
        }


        /// <summary>
        /// Handlers run on the UI thread so they can create the view. Prism keeps only a weak
        /// reference to the action.
        /// </summary>
        public void Subscribe( Action<ICodeModelElementDataEventArgs> action )
        {
            // Subscribe for OnUIThread: see http://compositewpf.codeplex.com/discussions/384154
            Subscribe( action, ThreadOption.UIThread );
        }
    }
}
