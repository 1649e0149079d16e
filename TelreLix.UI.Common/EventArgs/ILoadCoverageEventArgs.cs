/*
 * Event data with nothing but the sender, for the load coverage event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface ILoadCoverageEventArgs : IApplicationEventArgs
    {
    }
}
