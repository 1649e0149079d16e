/*
 * Event data with nothing but the sender, for the import code model event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IImportCodeModelEventArgs : IApplicationEventArgs
    {
    }
}
