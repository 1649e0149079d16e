/*
 * Channel for code model changes: subscribers receive the sender and the published code model.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.EventArgs;

    public interface ICodeModelChangedEvent
    {
        void Subscribe(Action<ICodeModelChangedEventArgs> action);

        void Publish(object sender, ICodeModel codeModel);
    }
}
