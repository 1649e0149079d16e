/*
 * Event data carrying a name string, published with the parse event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IParseEventArgs : IApplicationEventArgs
    {
        string Name { get; }
    }
}
