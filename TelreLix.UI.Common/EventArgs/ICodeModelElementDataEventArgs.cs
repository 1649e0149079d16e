/*
 * Event data carrying one code model element, used by the namespace matrix event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using TelreLix.Domain.Model;

    public interface ICodeModelElementDataEventArgs : IApplicationEventArgs
    {
        ICodeModelElement CodeModelElement { get; }
    }
}
