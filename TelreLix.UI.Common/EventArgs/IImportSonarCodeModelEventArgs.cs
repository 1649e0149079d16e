/*
 * Event data with nothing but the sender, for the Sonar import event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    public interface IImportSonarCodeModelEventArgs : IApplicationEventArgs
    {
    }
}
