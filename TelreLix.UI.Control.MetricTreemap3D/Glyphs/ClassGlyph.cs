/*
 * Cube glyph for a class node: its normal brush is the node's own color brush, lowered to
 * STUB_OPACITY for stub types, and its selected brush is a fixed green.
 */
using HelixToolkit.Wpf;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public class ClassGlyph : AbstractCubeGlyph
    {
        public ClassGlyph(Rect3D cube, string name, TreeMapNode source) : base(cube,name,source)
        {
        }

        public override Brush GlyphBrush
        {
            get
            {
                var solidBrush = Node.VisualModelElement.ColorBrush;
                // The element must be a TypeDefinition, since the as-cast gives null otherwise;
                // non-stub types keep whatever opacity the brush already has.
                if ((Node.VisualModelElement.CodeModelElement as TelreLix.Domain.Model.Definition.TypeDefinition).IsStub)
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
