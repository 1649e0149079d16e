/*
 * Event data with nothing but the sender, for the load assembly event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface ILoadAssemblyEventArgs : IApplicationEventArgs
    {
    }
}
