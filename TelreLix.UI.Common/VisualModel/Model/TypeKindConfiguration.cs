/*
 * Settings for colouring one type kind: either a fixed colour, or a colour between a low and a
 * high one placed by a metric within a range.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Windows.Media;

    /// <summary>How the types of one kind (class, interface, ...) are coloured.</summary>
    public class TypeKindConfiguration
    {
        public Color FixedColor { get; set; }

        public Color ComputedLowColor { get; set; }

        public Color ComputedHighColor { get; set; }

        public string SelectedMetricName { get; set; }

        public bool UseFixedColor { get; set; }

        public float MetricMinimum { get; set; }

        public float MetricMaximum { get; set; }

        public TypeKindConfiguration GetDeepCopy()
        {
            // MemberwiseClone is enough because every member is a Color struct, a string, a bool
            // or a float, so the copy shares nothing mutable.
            return (TypeKindConfiguration)MemberwiseClone();
        }
    }
}
