/*
 * Lets a TreeViewItem scroll itself into view when it becomes selected, driven by an attached bool
 * property that can be set from a style or XAML. Setting the property to true subscribes a shared
 * static handler to the item's Selected event, and setting it to false removes that handler. A
 * separate helper reports whether an element overlaps its immediate visual parent's area.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TelreLix.UI.Control.ModelExplorer.Behaviors
{
    public static class BringSelectedTreeviewItemIntoViewBehavior
    {
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty = DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof(bool), typeof(BringSelectedTreeviewItemIntoViewBehavior), new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

        public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
        {
            return (bool)treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
        }

        public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (!(depObj is TreeViewItem item))
                return;

            if (!(e.NewValue is bool))
                return;

            // WPF runs this callback only when the value actually changes, so setting true twice
            // does not add the handler twice.
            if ((bool)e.NewValue)
                item.Selected += OnTreeViewItemSelected;
            else
                item.Selected -= OnTreeViewItemSelected;
        }

        private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            // Selected is a bubbling routed event, so ancestor items that also use the behavior
            // receive it; only the item that was itself selected scrolls.
            if (!ReferenceEquals(sender, e.OriginalSource))
                return;

            if (e.OriginalSource is TreeViewItem item)
                item.BringIntoView();
        }

        public static bool IsUserVisible(UIElement element)
        {
            if (!element.IsVisible)
                return false;

            if (!(VisualTreeHelper.GetParent(element) is FrameworkElement container))
                throw new ArgumentNullException(nameof(container));

            // For example, a 100x20 element offset by 190 in a 200-high parent yields bounds
            // starting at y=190, which still intersect, so partly visible counts as visible.
            var bounds = element.TransformToAncestor(container).TransformBounds(new Rect(0.0, 0.0, element.RenderSize.Width, element.RenderSize.Height));
            Rect rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);
            return rect.IntersectsWith(bounds);
        }
    }
}
