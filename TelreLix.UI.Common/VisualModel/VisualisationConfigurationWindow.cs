/*
 * Builds a fixed form of rows, each a horizontal strip of controls bound by property path to
 * whatever object is the window's DataContext, so no control shows a value until SetConfiguration
 * hands in a configuration. The checkbox, combo box and text box bindings write straight into that
 * object as the user edits, and GetConfiguration returns the same instance. The type-layer metric
 * names are read once per window and shared by every combo box. OK forces a last write-back before
 * closing with DialogResult true.
 */
namespace TelreLix.UI.Common.VisualModel
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using TelreLix.Domain.CodeModel;
    using TelreLix.Domain.CodeModel.Factory;
    using TelreLix.UI.Common.VisualModel.Model;

    /// <summary>A dialog that edits a visual model configuration in place; OK keeps the edits (DialogResult true), Cancel drops them.</summary>
    public class VisualisationConfigurationWindow : Window
    {
        /// <summary>
        /// Vertical stack that holds one horizontal panel per AddRow call, in call order; it
        /// becomes the window's content at the end of the constructor.
        /// </summary>
        private readonly StackPanel rows = new StackPanel { Margin = new Thickness(8) };
        /// <summary>
        /// Field initializers run before the constructor body, so the sorted names are ready when
        /// MetricComboBox hands this same array to each combo box.
        /// </summary>
        private readonly string[] typeMetricNames = MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(MetricLayer.Type).Keys.OrderBy(n => n).ToArray();
        private VisualModelConfiguration configuration;

        public VisualisationConfigurationWindow()
        {
            Title = "Visualisation Configuration";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The second argument to MetricComboBox ties each combo box's IsEnabled to its
            // checkbox, so a metric can only be picked while that dimension is switched on.
            AddRow(BoundCheckBox("Area by metric", "CanVisualizeTypeArea"), MetricComboBox("TypeAreaMetricName", "CanVisualizeTypeArea"));
            AddRow(BoundCheckBox("Height by metric", "CanVisualizeTypeHeight"), MetricComboBox("TypeHeightMetricName", "CanVisualizeTypeHeight"));
            AddRow(BoundCheckBox("Width by metric", "CanVisualizeTypeWidth"), MetricComboBox("TypeWidthMetricName", "CanVisualizeTypeWidth"));
            foreach (string kind in new[] { "Class", "Interface", "Struct", "Enum", "Delegate" })
            {
                // Paths such as "ClassConfiguration.SelectedMetricName" reach into a nested object
                // of the configuration; the null enabled path leaves these combo boxes always
                // enabled.
                AddRow(new Label { Content = kind + " colour by metric", Width = 160 }, MetricComboBox(kind + "Configuration.SelectedMetricName", null),
                    BoundCheckBox("or fixed colour", kind + "Configuration.UseFixedColor"));
            }
            AddRow(BoundCheckBox("Base types", "ShowBaseTypes"), BoundCheckBox("Derived types", "ShowDerivedTypes"));
            AddRow(BoundCheckBox("Efferent", "ShowEfferentCouplings"), BoundCheckBox("Afferent", "ShowAfferentCouplings"), BoundCheckBox("Violations", "ShowViolations"));
            AddRow(new Label { Content = "Line thickness", Width = 160 }, BoundTextBox("LineThickness"));

            Button ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (sender, e) =>
            {
                // A text box binding updates its source when focus leaves the box, and pressing
                // Enter on a default button does not move focus by itself.
                ok.Focus(); // writes back the text box being edited
                DialogResult = true;
            };
            AddRow(ok, new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(4) });
            Content = rows;
        }

        /// <summary>
        /// Setting the DataContext is what gives every binding built in the constructor its source.
        /// </summary>
        public void SetConfiguration(VisualModelConfiguration configuration)
        {
            this.configuration = configuration;
            DataContext = configuration;
        }

        public VisualModelConfiguration GetConfiguration()
        {
            return configuration;
        }

        private void AddRow(params UIElement[] elements)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            foreach (UIElement element in elements)
            {
                row.Children.Add(element);
            }
            rows.Children.Add(row);
        }

        /// <summary>
        /// The fixed width of 160 keeps the first column of every row lined up.
        /// </summary>
        private static CheckBox BoundCheckBox(string text, string path)
        {
            CheckBox checkBox = new CheckBox { Content = text, Width = 160, VerticalAlignment = VerticalAlignment.Center };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(path));
            return checkBox;
        }

        // only the metric names defined at the type layer can be chosen
        private ComboBox MetricComboBox(string path, string enabledPath)
        {
            ComboBox comboBox = new ComboBox { ItemsSource = typeMetricNames, Width = 100, Margin = new Thickness(4, 0, 4, 0) };
            comboBox.SetBinding(Selector.SelectedItemProperty, new Binding(path));
            if (enabledPath != null)
            {
                comboBox.SetBinding(IsEnabledProperty, new Binding(enabledPath));
            }
            return comboBox;
        }

        /// <summary>
        /// The typed text is converted to the bound property's type by the binding.
        /// </summary>
        private static TextBox BoundTextBox(string path)
        {
            TextBox textBox = new TextBox { Width = 100, Margin = new Thickness(4, 0, 4, 0) };
            textBox.SetBinding(TextBox.TextProperty, new Binding(path));
            return textBox;
        }
    }
}
