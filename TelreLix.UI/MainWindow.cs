/*
 * Hosts the panes of the view extension service in two tab controls, keeping the tabs in step with
 * the service's observable pane collections and with each pane view model's property changes.
 * Follow subscribes once per collection: a visible pane gets a tab, a pane that turns invisible or
 * leaves the collection loses it, and a pane that turns active is selected. The View menu toggles
 * document panes through the service and tool panes through their view models, and Reset layout
 * restores the default set. Closing a tab also goes through the view models rather than removing
 * the tab directly.
 */
namespace TelreLix.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.Extensions;
    using TelreLix.UI.Common.ViewModel;
    using TelreLix.UI.Control.Report;
    using TelreLix.UI.Control.StartPane;
    using ViewExtensionService = TelreLix.UI.Services.ViewExtensionService.ViewExtensionService;

    /// <summary>
    /// The main window in plain WPF: the document panes as tabs, the tool panes beside them, each shown while
    /// its view model IsVisible and brought to front when it turns IsActive; File and View menus.
    /// </summary>
    internal class MainWindow : Window
    {
        private readonly ViewExtensionService viewExtensionService;
        private readonly TabControl documentTabs = new TabControl();
        /// <summary>
        /// Docked left at a fixed width; it collapses whenever it holds no tabs, so the documents
        /// take the full width.
        /// </summary>
        private readonly TabControl toolTabs = new TabControl { Width = 320 };

        public MainWindow(ViewExtensionService viewExtensionService)
        {
            this.viewExtensionService = viewExtensionService;
            Title = "TelreLix";
            Width = 1280;
            Height = 800;

            var fileMenu = new MenuItem { Header = "_File" };
            fileMenu.Items.Add(CreateMenuItem("Load _assemblies...", () => Globals.EventService.LoadAssemblyEvent.Publish(this)));
            fileMenu.Items.Add(CreateMenuItem("Load _solution...", () => Globals.EventService.LoadSolutionEvent.Publish(this)));
            fileMenu.Items.Add(CreateMenuItem("Load _Famix model...", () => Globals.EventService.LoadFamixModelEvent.Publish(this)));
            fileMenu.Items.Add(CreateMenuItem("Load _coverage report...", () => Globals.EventService.LoadCoverageEvent.Publish(this)));
            fileMenu.Items.Add(new Separator());
            fileMenu.Items.Add(CreateMenuItem("E_xit", Close));

            var viewMenu = new MenuItem { Header = "_View" };
            // The report view joins the menu although it is not among the default document types;
            // each entry toggles its pane by the type's full name.
            foreach (Type type in viewExtensionService.GetDefaultDocumentTypes().Concat(new[] { typeof(ReportView) }))
            {
                viewMenu.Items.Add(CreateMenuItem(type.GetDisplayNameAttributeValue(), () => viewExtensionService.ToggleDefaultDocumentPane(type.FullName)));
            }
            viewMenu.Items.Add(new Separator());
            foreach (ToolPaneViewModel toolPane in viewExtensionService.ToolPaneViewModels)
            {
                // The chained assignment flips IsVisible and then sets IsActive to the same new
                // value, so a pane brought back is also brought to front.
                viewMenu.Items.Add(CreateMenuItem(toolPane.Title, () => toolPane.IsActive = toolPane.IsVisible = !toolPane.IsVisible));
            }
            viewMenu.Items.Add(new Separator());
            viewMenu.Items.Add(CreateMenuItem("_Reset layout", ResetLayout));
            viewMenu.Items.Add(CreateMenuItem("_Memory report", () => MessageBox.Show(this, viewExtensionService.GetMemoryReport(), "Memory report")));

            var menu = new Menu();
            menu.Items.Add(fileMenu);
            menu.Items.Add(viewMenu);
            DockPanel.SetDock(menu, Dock.Top);
            DockPanel.SetDock(toolTabs, Dock.Left);
            var dockPanel = new DockPanel();
            dockPanel.Children.Add(menu);
            dockPanel.Children.Add(toolTabs);
            // Added last, the document tabs fill the space left by the menu and the tool tabs.
            dockPanel.Children.Add(documentTabs);
            Content = dockPanel;

            // Existing panes get their tabs here, so the Start tab can be looked up and selected
            // just after.
            Follow(viewExtensionService.ToolPaneViewModels, toolTabs);
            Follow(viewExtensionService.DocumentPaneViewModels, documentTabs);
            // With no Start pane among the documents the lookup yields null and the selection is
            // cleared.
            documentTabs.SelectedItem = documentTabs.Items.Cast<TabItem>().FirstOrDefault(t => ((PaneViewModel)t.Tag).Content is StartPaneControl);
        }

        /// <summary>
        /// The reset event goes out first; then each missing default document pane is reopened,
        /// every document pane is made visible and every tool pane hidden.
        /// </summary>
        private void ResetLayout()
        {
            Globals.EventService.ResetLayoutEvent.Publish(this);
            foreach (Type type in viewExtensionService.GetDefaultDocumentTypes())
            {
                // A default pane counts as present only if a view model with IsDefault set has
                // that type's full name as ContentId; otherwise the toggle opens it.
                if (!viewExtensionService.DocumentPaneViewModels.Any(c => c.IsDefault && c.ContentId == type.FullName))
                {
                    viewExtensionService.ToggleDefaultDocumentPane(type.FullName);
                }
            }
            foreach (DocumentPaneViewModel documentPane in viewExtensionService.DocumentPaneViewModels)
            {
                documentPane.IsVisible = true;
            }
            foreach (ToolPaneViewModel toolPane in viewExtensionService.ToolPaneViewModels)
            {
                toolPane.IsVisible = false;
            }
        }

        private void Follow<T>(ObservableCollection<T> panes, TabControl tabs) where T : PaneViewModel
        {
            // One handler instance per collection, so the same delegate can be removed from panes
            // that leave.
            PropertyChangedEventHandler paneChanged = (sender, e) => Show((PaneViewModel)sender, tabs);
            foreach (T pane in panes)
            {
                pane.PropertyChanged += paneChanged;
                Show(pane, tabs);
            }
            UpdateVisibility(tabs);
            panes.CollectionChanged += (sender, e) =>
            {
                // A null item list, as for a change that only adds or only removes, becomes an
                // empty array; old items are handled before new ones, so a replaced pane loses its
                // tab before its successor gets one.
                foreach (PaneViewModel pane in e.OldItems ?? new PaneViewModel[0])
                {
                    pane.PropertyChanged -= paneChanged;
                    RemoveTab(pane, tabs);
                }
                foreach (PaneViewModel pane in e.NewItems ?? new PaneViewModel[0])
                {
                    pane.PropertyChanged += paneChanged;
                    Show(pane, tabs);
                }
            };
        }

        private void Show(PaneViewModel pane, TabControl tabs)
        {
            // Tabs are matched to panes by reference through Tag.
            TabItem tab = tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == pane);
            if (!pane.IsVisible)
            {
                RemoveTab(pane, tabs);
                return;
            }
            if (tab == null)
            {
                tab = new TabItem { Tag = pane, Header = CreateHeader(pane), Content = pane.Content };
                tabs.Items.Add(tab);
            }
            // A pane that is not active is selected only when nothing else is, so the first
            // visible pane gets selected rather than none.
            if (pane.IsActive || tabs.SelectedItem == null)
            {
                tabs.SelectedItem = tab;
            }
            UpdateVisibility(tabs);
        }

        private void RemoveTab(PaneViewModel pane, TabControl tabs)
        {
            TabItem tab = tabs.Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == pane);
            if (tab == null) return;
            // Detaching the content first lets the same control go into a new tab if the pane is
            // shown again, since a WPF element can have only one logical parent.
            tab.Content = null;
            tabs.Items.Remove(tab);
            UpdateVisibility(tabs);
        }

        private void UpdateVisibility(TabControl tabs)
        {
            // The document area stays visible even when empty, so the window keeps its layout.
            tabs.Visibility = tabs.Items.Count > 0 || tabs == documentTabs ? Visibility.Visible : Visibility.Collapsed;
        }

        private object CreateHeader(PaneViewModel pane)
        {
            var contract = pane.Content as IPaneContract;
            // A pane whose content lacks the contract falls back to its ContentId as title.
            var header = new StackPanel { Orientation = Orientation.Horizontal, ToolTip = contract != null ? contract.TitleToolTip : null };
            header.Children.Add(new TextBlock { Text = contract != null ? contract.Title : pane.ContentId });
            var closeButton = new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) };
            closeButton.Click += (sender, e) =>
            {
                // Document panes are handed to the service, which decides whether to remove them;
                // tool panes are only hidden and can be shown again from the View menu.
                if (pane is DocumentPaneViewModel) viewExtensionService.TryRemoveDocumentViewModel((DocumentPaneViewModel)pane);
                else pane.IsVisible = false;
            };
            header.Children.Add(closeButton);
            return header;
        }

        private static MenuItem CreateMenuItem(string header, Action action)
        {
            var menuItem = new MenuItem { Header = header };
            menuItem.Click += (sender, e) => action();
            return menuItem;
        }
    }
}
