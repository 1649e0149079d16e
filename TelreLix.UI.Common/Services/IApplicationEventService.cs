namespace TelreLix.UI.Common.Services
{
    public interface IApplicationEventService
    {
    }
}
