/*
 * Event data with nothing but the sender, for the load solution event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface ILoadSolutionEventArgs : IApplicationEventArgs
    {
    }
}
