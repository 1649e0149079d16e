/*
 * Base for all glyphs: a name fixed at construction and a 3D visual that subclasses assign; the
 * selection hooks do nothing unless overridden.
 */
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public abstract class AbstractGlyph
    {
        public string Name
        {
            get; private set;
        }

        public ModelVisual3D Model
        {
            get; protected set;
        }
        /// <summary>
        /// Opacity that the cube glyphs give to brushes of stub types.
        /// </summary>
        public readonly float STUB_OPACITY = 0.6f;
        public AbstractGlyph(string name)
        {
            Name = name;
        }

        public virtual void SelectGlyph()
        {

        }
        public virtual void UnselectGlyph()
        {

        }
    }
}
