/*
 * Event data with nothing but the sender, for the empty mouse-over event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IEmptyMouseOverEventArgs : IApplicationEventArgs
    {
    }
}
