/*
 * Builds the dialog entirely in code, with one row per disharmony: a check box and a drop-down of
 * the named colours in System.Windows.Media.Colors. AddRow fills each row from the shared
 * DisharmoniesModel and returns a closure that writes the row back. The OK handler runs both
 * closures, then sets DialogResult to true, so edits reach the model only through OK. Cancel runs
 * neither closure and leaves the model as it was.
 */
namespace TelreLix.UI.Control.MetricTreemap3D.Disharmony
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using TelreLix.UI.Common.VisualModel.Model.Disharmony;

    /// <summary>A dialog over the shared disharmonies model: whether brain methods and data classes are coloured, and in which colour; OK keeps the choice.</summary>
    public class DisharmonyConfigWindow : Window
    {
        /// <summary>
        /// Each combo box lists these colours in this same order, so a selected index maps straight
        /// back to a Color here.
        /// </summary>
        private static readonly PropertyInfo[] COLORS = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static);

        public DisharmonyConfigWindow()
        {
            Title = "Disharmonies";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The closures write into the DisharmonyModel objects read from this model, so OK
            // changes them in place.
            DisharmoniesModel model = DisharmoniesModel.GetDisharmoniesModel();
            StackPanel rows = new StackPanel { Margin = new Thickness(8) };
            Action writeBrainMethod = AddRow(rows, "Brain method", model.BrainMethodDisharmony);
            Action writeDataClass = AddRow(rows, "Data class", model.DataClassDisharmony);

            Button ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            // Writing happens here rather than on each check or selection change, so closing the
            // window any other way discards the edits.
            ok.Click += (sender, e) =>
            {
                writeBrainMethod();
                writeDataClass();
                // Setting DialogResult closes the window and makes ShowDialog return true.
                DialogResult = true;
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(ok);
            // IsCancel lets Escape press this button, and it has no handler, so the model is not
            // touched.
            buttons.Children.Add(new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(4) });
            rows.Children.Add(buttons);
            Content = rows;
        }

        // a check box and a list of the named colours for one disharmony; gives back what writes the choice into the model
        private static Action AddRow(Panel rows, string name, DisharmonyModel disharmony)
        {
            CheckBox visible = new CheckBox { Content = name, IsChecked = disharmony.Visible, Width = 120, Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            ComboBox color = new ComboBox { ItemsSource = COLORS.Select(c => c.Name).ToList(), Width = 140, Margin = new Thickness(4) };
            // Preselects the current colour. Where named colours share a value, such as Aqua and
            // Cyan, the first one in COLORS wins. With no match the index is -1 and nothing is
            // selected.
            color.SelectedIndex = Array.FindIndex(COLORS, c => (Color)c.GetValue(null) == disharmony.Color);

            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(visible);
            row.Children.Add(color);
            rows.Children.Add(row);

            return () =>
            {
                // IsChecked is a bool?, so a null (indeterminate) state counts as not visible.
                disharmony.Visible = visible.IsChecked == true;
                // With no selection (-1) the colour keeps its old value instead of indexing COLORS
                // out of range.
                if (color.SelectedIndex >= 0)
                {
                    disharmony.Color = (Color)COLORS[color.SelectedIndex].GetValue(null);
                }
            };
        }
    }
}
