/*
 * Describes one metric: its abbreviation, names, layer, type, dimension and default. The
 * constructor sets every property once, and each has a private setter, so a definition can't be
 * changed after it is made.
 */
namespace TelreLix.Domain.CodeModel
{
    /// <summary>
    /// Definition of a metric at one layer, registered at the MetricDefinitionFactory.
    /// </summary>
    public class MetricDefinition
    {
        public MetricDefinition(string abbreviation, string concatenatedName, string name, string description,
                                MetricLayer layer, MetricType type, MetricDimension dimension, string defaultValue)
        {
            Abbreviation = abbreviation;
            ConcatenatedName = concatenatedName;
            Name = name;
            Description = description;
            Layer = layer;
            Type = type;
            Dimension = dimension;
            DefaultValue = defaultValue;
        }

        public string Abbreviation { get; private set; }

        public string ConcatenatedName { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public MetricLayer Layer { get; private set; }

        public MetricType Type { get; private set; }

        public MetricDimension Dimension { get; private set; }

        /// <summary>
        /// Text, not a number: MetricValue parses it with the invariant culture, and a default it
        /// can't parse leaves the value at 0.
        /// </summary>
        public string DefaultValue { get; private set; }
    }
}
