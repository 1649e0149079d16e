/*
 * Cube glyph for a struct node, colored like ClassGlyph: the node's color brush, translucent for
 * stubs, and fixed green when selected.
 */
using HelixToolkit.Wpf;
using TelreLix.Domain.Model.Definition;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public class StructGlyph : AbstractCubeGlyph
    {
        public StructGlyph(Rect3D cube, string name, TreeMapNode source) : base(cube, name, source)
        {
        }

        public override Brush GlyphBrush
        {
            get {
                Brush solidBrush = Node.VisualModelElement.ColorBrush;
                // The element must be a TypeDefinition; the as-cast gives null for any other
                // element, and reading IsStub would then throw.
                if ((Node.VisualModelElement.CodeModelElement as TypeDefinition).IsStub)
                {
                    solidBrush.Opacity = this.STUB_OPACITY;
                }

                return solidBrush;
            }
        }

        public override Brush SelectedGlyphBrush
        {
            get
            {
                return DefaultGlyphConfig.SOLID_GREEN;
            }
        }
    }
}
