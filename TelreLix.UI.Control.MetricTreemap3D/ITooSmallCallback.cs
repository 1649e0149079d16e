namespace TelreLix.UI.Control.MetricTreemap3D
{
    /// <summary>
    /// Told by the treemap producer when a rectangle got too small to hold its border.
    /// </summary>
    public interface ITooSmallCallback
    {
        /// <summary>
        /// Set by the producer when a rectangle could not hold its border.
        /// </summary>
        bool RectangleTooSmall { get; set; }
    }
}
