/*
 * Event data with nothing but the sender, for the load SCM usage event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface ILoadScmUsageEventArgs : IApplicationEventArgs
    {
    }
}
