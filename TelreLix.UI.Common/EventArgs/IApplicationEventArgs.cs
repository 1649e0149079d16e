/*
 * Base of all application event data: the object that published it.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IApplicationEventArgs
    {
        object Sender { get; }
    }
}
