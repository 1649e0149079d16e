/*
 * Event data carrying the code model sent with the code model changed event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using TelreLix.Domain.Model;

    public interface ICodeModelChangedEventArgs : IApplicationEventArgs
    {
        ICodeModel CodeModel { get; }
    }
}
