namespace TelreLix.UI
{
    using System;
    using System.Windows;
    using TelreLix.UI.Common;
    using TelreLix.UI.Services;

    /// <summary>
    /// The program's start: the event service first (on the UI thread, whose context runs the UI-thread subscribers),
    /// then the view extension service with its panes, the loaders and the main window. The events hold their
    /// subscribers weakly, so the program holds the services for its whole life.
    /// </summary>
    public class App : Application
    {
        private TelreLix.UI.Services.ViewExtensionService.ViewExtensionService viewExtensionService;
        private ModelLoaders modelLoaders;

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Globals.EventService = new ApplicationEventService();
            viewExtensionService = new TelreLix.UI.Services.ViewExtensionService.ViewExtensionService();
            modelLoaders = new ModelLoaders();
            MainWindow = new MainWindow(viewExtensionService);
            MainWindow.Show();
        }
    }
}
