/*
 * Glyph brushes shared by every glyph. They are WPF's predefined frozen Brushes, so a single
 * instance serves everywhere.
 */
using System.Windows.Media;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public static class DefaultGlyphConfig
    {
        public static readonly Brush SOLID_GREEN = Brushes.Green;
        public static readonly Brush SOLID_BLUE = Brushes.Blue;
        public static readonly Brush SOLID_DARK_ORANGE = Brushes.DarkOrange;
    }
}
