/*
 * Channel for the Sonar code model import; subscribers receive event data holding only the sender.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IImportSonarCodeModelEvent
    {
        void Subscribe(Action<IImportSonarCodeModelEventArgs> action);

        void Publish(object sender);
    }
}
