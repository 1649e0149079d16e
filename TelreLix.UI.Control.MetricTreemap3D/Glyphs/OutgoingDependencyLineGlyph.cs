/*
 * A line glyph that passes every argument straight to AbstractLineGlyph and adds nothing. Its own
 * type lets code tell outgoing lines from incoming ones.
 */
using TelreLix.Domain.Model;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public class OutgoingDependencyLineGlyph : AbstractLineGlyph
    {
        public OutgoingDependencyLineGlyph(double height, Point3D sourcePoint, INamedCodeModelElement source, Point3D destinationPoint, INamedCodeModelElement destination, Color color, double lineThickness) :
            base(height, sourcePoint, source, destinationPoint, destination, color, lineThickness)
        {
        }
    }
}
