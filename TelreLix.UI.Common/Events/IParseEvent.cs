/*
 * Parse channel: Publish passes a name, which subscribers read from IParseEventArgs.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.UI.Common.EventArgs;

    public interface IParseEvent
    {
        void Subscribe(Action<IParseEventArgs> action);

        void Publish(object sender, string name);
    }
}
