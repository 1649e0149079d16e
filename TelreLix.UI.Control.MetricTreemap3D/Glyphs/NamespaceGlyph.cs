/*
 * Colours exactly like CodeModelGlyph and SystemGlyph: the element's brush normally and solid
 * green when selected. Only the class differs, which lets namespace cubes be told apart.
 */
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public class NamespaceGlyph : AbstractCubeGlyph
    {
        public NamespaceGlyph(Rect3D cube, string name, TreeMapNode source) : base(cube, name, source)
        {
        }

        public override Brush GlyphBrush
        {
            get { return Node.VisualModelElement.ColorBrush; }
        }

        public override Brush SelectedGlyphBrush
        {
            get { return DefaultGlyphConfig.SOLID_GREEN; }
        }
    }
}
