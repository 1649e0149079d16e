/*
 * Channel for importing a code model; subscribers receive event data holding only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IImportCodeModelEvent
    {
        void Subscribe(Action<IImportCodeModelEventArgs> action);

        void Publish(object sender);
    }
}
