/*
 * Shows a title and four buttons, each of which publishes one load event with the page as sender;
 * the loading itself happens in whatever subscribes to those events. The page reads no code model,
 * so LoadCodeModelElement does nothing and FollowEvents changes nothing here.
 */
namespace TelreLix.UI.Control.StartPane
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;

    /// <summary>
    /// The start page: offers the program's loads by publishing their Load* events.
    /// </summary>
    [DisplayName("Start")]
    public class StartPaneControl : UserControl, IDocumentPaneContract
    {
        public StartPaneControl()
        {
            var panel = new StackPanel { Margin = new Thickness(20) };
            panel.Children.Add(new TextBlock { Text = "TelreLix", FontSize = 24, Margin = new Thickness(0, 0, 0, 10) });
            panel.Children.Add(CreateButton("Load assemblies...", HandleLoadAssemblyClick));
            panel.Children.Add(CreateButton("Load solution...", HandleLoadSolutionClick));
            panel.Children.Add(CreateButton("Load Famix model...", HandleLoadFamixModelClick));
            panel.Children.Add(CreateButton("Load coverage report...", HandleLoadCoverageClick));
            Content = panel;
        }

        private static Button CreateButton(string text, RoutedEventHandler handler)
        {
            // Left alignment keeps the fixed 200-wide buttons from stretching across the panel.
            var button = new Button { Content = text, Width = 200, Margin = new Thickness(0, 5, 0, 5), HorizontalAlignment = HorizontalAlignment.Left };
            // Each button is created once in the constructor, so its handler is attached once.
            button.Click += handler;
            return button;
        }

        private void HandleLoadAssemblyClick(object sender, RoutedEventArgs e)
        {
            // The page itself is the sender passed to the subscribers.
            Globals.EventService.LoadAssemblyEvent.Publish(this);
        }

        private void HandleLoadSolutionClick(object sender, RoutedEventArgs e)
        {
            Globals.EventService.LoadSolutionEvent.Publish(this);
        }

        private void HandleLoadFamixModelClick(object sender, RoutedEventArgs e)
        {
            Globals.EventService.LoadFamixModelEvent.Publish(this);
        }

        private void HandleLoadCoverageClick(object sender, RoutedEventArgs e)
        {
            Globals.EventService.LoadCoverageEvent.Publish(this);
        }

        /// <summary>
        /// Empty: the start page shows the same content whatever element is loaded.
        /// </summary>
        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
        }

        public bool FollowEvents { get; set; }

        public string ContentId
        {
            get { return GetType().FullName; }
        }

        public string Title
        {
            get { return "Start"; }
        }

        public string TitleToolTip
        {
            get { return null; }
        }

        public string IconUri
        {
            get { return null; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; }
        }
    }
}
