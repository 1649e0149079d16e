namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Marker of the metric sets attached to types, methods and namespaces.
    /// </summary>
    public interface IMetric
    {
    }
}
