/*
 * Compares two configurations field by field, reporting geometry changes and colour changes
 * separately, so a caller can tell whether sizes changed or only colours.
 */
namespace TelreLix.UI.Common.VisualModel
{
    using TelreLix.UI.Common.VisualModel.Model;

    /// <summary>Tells whether a changed configuration needs the view's elements rebuilt.</summary>
    public static class VisualModelConfigurationUtil
    {
        /// <summary>True if area, height or width are drawn differently.</summary>
        public static bool HasGeometryChanged(VisualModelConfiguration oldConfiguration, VisualModelConfiguration newConfiguration)
        {
            // Strings are compared by value, so setting a metric name to the same text is no
            // change; switching a CanVisualize flag counts even when the metric name stays the
            // same.
            return oldConfiguration.CanVisualizeTypeArea != newConfiguration.CanVisualizeTypeArea
                || oldConfiguration.CanVisualizeTypeHeight != newConfiguration.CanVisualizeTypeHeight
                || oldConfiguration.CanVisualizeTypeWidth != newConfiguration.CanVisualizeTypeWidth
                || oldConfiguration.TypeAreaMetricName != newConfiguration.TypeAreaMetricName
                || oldConfiguration.TypeHeightMetricName != newConfiguration.TypeHeightMetricName
                || oldConfiguration.TypeWidthMetricName != newConfiguration.TypeWidthMetricName;
        }

        /// <summary>True if any kind of type is coloured differently.</summary>
        public static bool HasColorChangedOrMetricChanged(VisualModelConfiguration oldConfiguration, VisualModelConfiguration newConfiguration)
        {
            // Stops at the first kind that differs, checking classes first.
            return HasChanged(oldConfiguration.ClassConfiguration, newConfiguration.ClassConfiguration)
                || HasChanged(oldConfiguration.InterfaceConfiguration, newConfiguration.InterfaceConfiguration)
                || HasChanged(oldConfiguration.StructConfiguration, newConfiguration.StructConfiguration)
                || HasChanged(oldConfiguration.EnumConfiguration, newConfiguration.EnumConfiguration)
                || HasChanged(oldConfiguration.DelegateConfiguration, newConfiguration.DelegateConfiguration);
        }

        private static bool HasChanged(TypeKindConfiguration oldKind, TypeKindConfiguration newKind)
        {
            // Color's != compares channel values, so assigning an equal colour counts as no
            // change.
            return oldKind.UseFixedColor != newKind.UseFixedColor
                || oldKind.SelectedMetricName != newKind.SelectedMetricName
                || oldKind.FixedColor != newKind.FixedColor
                || oldKind.ComputedLowColor != newKind.ComputedLowColor
                || oldKind.ComputedHighColor != newKind.ComputedHighColor;
        }
    }
}
