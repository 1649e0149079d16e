namespace TelreLix.UI.Control.MetricTreemap3D
{
    using System.Collections.Generic;
    using System.Windows.Media.Media3D;
    using TelreLix.UI.Control.MetricTreemap3D.Glyphs;

    /// <summary>
    /// Finds the glyph of a 3D model in the viewport (for hit tests) and lists the models of all glyphs.
    /// </summary>
    public class ModelVisual3dToAbstractGlyphMapper
    {
        private readonly IDictionary<ModelVisual3D, AbstractGlyph> glyphs = new Dictionary<ModelVisual3D, AbstractGlyph>();

        public IEnumerable<ModelVisual3D> AllGlyphs
        {
            // This is a live view: adding or removing mappings while enumerating it throws
            // InvalidOperationException.
            get { return glyphs.Keys; }
        }

        public void AddMapping(AbstractGlyph glyph)
        {
            // Assigning through the indexer replaces any glyph already mapped to the same model,
            // so adding twice keeps one entry.
            glyphs[glyph.Model] = glyph;
        }

        public void RemoveMapping(AbstractLineGlyph glyph)
        {
            // Removing a model that has no mapping does nothing.
            glyphs.Remove(glyph.Model);
        }

        public void ClearMapping()
        {
            glyphs.Clear();
        }

        /// <exception cref="KeyNotFoundException">if the model belongs to no glyph</exception>
        public AbstractGlyph FindGlyphByModel(ModelVisual3D model)
        {
            return glyphs[model];
        }
    }
}
