namespace TelreLix.UI.Common
{
    using TelreLix.UI.Common.Services;

    /// <summary>What every view shares: the program sets EventService once, on the UI thread, at start.</summary>
    public static class Globals
    {
        public static IApplicationEventService EventService { get; set; }
    }
}
