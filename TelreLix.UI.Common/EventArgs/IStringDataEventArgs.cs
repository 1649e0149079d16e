/*
 * Event data carrying a name string next to the sender.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IStringDataEventArgs : IApplicationEventArgs
    {
        string Name { get; }
    }
}
