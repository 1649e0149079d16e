/*
 * Event data with nothing but the sender, for the load FAMIX model event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface ILoadFamixModelEventArgs : IApplicationEventArgs
    {
    }
}
