namespace TelreLix.UI.Control
{
    using System.Collections.Generic;
    using System.Linq;
    using TelreLix.Domain.CodeModel;
    using TelreLix.Domain.Model.Definition;

    /// <summary>
    /// An element's metric list: AllMetrics(), where the metric value that the loaders computed (MetricValues) stands in
    /// for the entry of the same short name, followed by the other computed values.
    /// </summary>
    internal static class MetricDetails
    {
        internal static IList<MetricDetail> Of(AbstractCodeModelElement element)
        {
            var computed = element.MetricValues.ToDictionary(v => v.Definition.Abbreviation);
            var details = new List<MetricDetail>();
            foreach (var detail in element.AllMetrics())
            {
                MetricValue value;
                details.Add(computed.Remove(detail.ShortName, out value) ? Detail(value) : detail);
            }
            details.AddRange(computed.Values.Select(Detail));
            return details;
        }

        private static MetricDetail Detail(MetricValue value)
        {
            return new MetricDetail { ShortName = value.Definition.Abbreviation, LongName = value.Definition.Name, Description = value.Definition.Description, ValueAsString = value.ValueAsString };
        }
    }
}
