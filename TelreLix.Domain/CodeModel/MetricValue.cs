using System.Globalization;

namespace TelreLix.Domain.CodeModel
{
    /// <summary>
    /// The value of one metric at a code model element; it starts with the default value of its definition.
    /// </summary>
    public class MetricValue
    {
        public MetricValue(MetricDefinition definition)
        {
            Definition = definition;
            float defaultValue;
            // An unparsable default leaves Value at 0. For example, "0,5" fails because
            // NumberStyles.Float allows no group separator, while "0.5" gives 0.5.
            if (float.TryParse(definition.DefaultValue, NumberStyles.Float, CultureInfo.InvariantCulture, out defaultValue))
            {
                Value = defaultValue;
            }
        }

        public MetricDefinition Definition { get; private set; }

        public float Value { get; set; }

        /// <summary>
        /// Any non-zero Value, such as 0.5 or -1, reads as true.
        /// </summary>
        public bool BoolValue
        {
            get { return Value != 0; }
            set { Value = value ? 1 : 0; }
        }

        public string ValueAsString
        {
            // Booleans render as "True" or "False"; other values use the invariant culture, so 2.5
            // gives "2.5".
            get { return Definition.Type == MetricType.Boolean ? BoolValue.ToString() : Value.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
