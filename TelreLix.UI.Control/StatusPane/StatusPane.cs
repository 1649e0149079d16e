/*
 * Status strip fed only by events: parse events set the left text, busy events drive the
 * indeterminate progress bar and the Cancel button, and the mouse-over events show the full name
 * of the element under the mouse, with an empty mouse-over clearing it. The only state kept
 * between events is the cancel action of the busy event in force.
 */
namespace TelreLix.UI.Control.StatusPane
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The parse progress (names from ParseEvent), the busy state (ApplicationBusyEvent, with its Cancel)
    /// and the full name of the element under the mouse in the city (the mouse-over events).
    /// </summary>
    public class StatusPane : UserControl, IToolPaneContract
    {
        private readonly TextBlock parseTextBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBlock mouseOverTextBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(5, 0, 5, 0) };
        private readonly ProgressBar busyProgressBar = new ProgressBar { Width = 100, Height = 14, Margin = new Thickness(5, 0, 5, 0) };
        private readonly Button cancelButton = new Button { Content = "Cancel", IsEnabled = false };
        /// <summary>
        /// Holds an action only while busy, null otherwise; it decides whether the Cancel button is
        /// enabled.
        /// </summary>
        private Action cancel;

        public StatusPane()
        {
            cancelButton.Click += HandleCancelClick;

            // Children docked Right stack leftward in the order added, so Cancel is rightmost,
            // then the progress bar, then the mouse-over text; the parse text, added last and
            // undocked, fills the rest.
            var panel = new DockPanel();
            DockPanel.SetDock(cancelButton, Dock.Right);
            DockPanel.SetDock(busyProgressBar, Dock.Right);
            DockPanel.SetDock(mouseOverTextBlock, Dock.Right);
            panel.Children.Add(cancelButton);
            panel.Children.Add(busyProgressBar);
            panel.Children.Add(mouseOverTextBlock);
            panel.Children.Add(parseTextBlock);
            Content = panel;

            if (Globals.EventService != null)
            {
                Globals.EventService.ParseEvent.Subscribe(HandleParseEvent);
                Globals.EventService.ApplicationBusyEvent.Subscribe(HandleApplicationBusyEvent);
                Globals.EventService.SystemDefinitionMouseOverEvent.Subscribe(e => mouseOverTextBlock.Text = e.SystemDefinition.FullQualifiedName);
                Globals.EventService.NamespaceDefinitionMouseOverEvent.Subscribe(e => mouseOverTextBlock.Text = e.NamespaceDefinition.FullQualifiedName);
                Globals.EventService.TypeDefinitionMouseOverEvent.Subscribe(e => mouseOverTextBlock.Text = e.TypeDefinition.FullQualifiedName);
                Globals.EventService.EmptyMouseOverEvent.Subscribe(e => mouseOverTextBlock.Text = null);
            }
        }

        private void HandleParseEvent(IParseEventArgs eventArgs)
        {
            parseTextBlock.Text = eventArgs.Name;
        }

        private void HandleApplicationBusyEvent(IApplicationBusyEventArgs eventArgs)
        {
            busyProgressBar.IsIndeterminate = eventArgs.IsBusy;
            // A busy event without a cancel action leaves the button disabled, and clearing the
            // busy state drops any action, so a late click cannot reach a finished operation.
            cancel = eventArgs.IsBusy ? eventArgs.Cancel : null;
            cancelButton.IsEnabled = cancel != null;
        }

        private void HandleCancelClick(object sender, RoutedEventArgs e)
        {
            // The button starts disabled and is enabled only while cancel holds an action, so a
            // click reaches here only then.
            cancel();
        }

        public string ContentId
        {
            get { return GetType().FullName; }
        }

        public string Title
        {
            get { return "Status"; }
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
