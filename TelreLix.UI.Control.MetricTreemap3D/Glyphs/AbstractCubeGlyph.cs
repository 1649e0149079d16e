using HelixToolkit.Wpf;
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public abstract class AbstractCubeGlyph : AbstractGlyph
    {

        public Rect3D Cube
        {
            get; private set;
        }

        public TreeMapNode Node
        {
            get; private set;
        }

        protected Material material = null;

        public AbstractCubeGlyph(Rect3D cube, string name, TreeMapNode source) : base(name)
        {
            Cube = cube;

            if (source == null)
            {
                throw new ArgumentException("TreeMapNode must not be null");
            }

            Node = source;

            // Node must be set first, because subclasses read it from the virtual GlyphBrush
            // before their own constructor bodies run.
            material = new DiffuseMaterial(GlyphBrush);

            BoxVisual3D cubeModel = new BoxVisual3D();
            cubeModel.Material = material;

            Point3D center = new Point3D();
            // Rect3D stores the minimum corner, but the box takes its center. For example, X 2
            // with SizeX 4 gives a center X of 4.
            center.X = cube.X + (cube.SizeX / 2);
            center.Y = cube.Y + (cube.SizeY / 2);
            center.Z = cube.Z + (cube.SizeZ / 2);
            cubeModel.Center = center;

            cubeModel.Length = cube.SizeX;
            cubeModel.Width = cube.SizeY;
            cubeModel.Height = cube.SizeZ;
            cubeModel.BottomFace = false;
            Model = cubeModel;
        }

        /* Used when the glyph is created or unselected */
        public abstract Brush GlyphBrush { get; }

        /* Called on selection to style this glyph differenlty */
        public override void SelectGlyph()
        {
            material = new DiffuseMaterial(SelectedGlyphBrush);
            SetMaterial();
        }

        /*called on unselection, should reset style to for default */
        public override void UnselectGlyph()
        {
            material = new DiffuseMaterial(GlyphBrush);
            SetMaterial();
        }

        /// <summary>
        /// Requires Model's content to be a GeometryModel3D. The new material is applied to it in
        /// place instead of rebuilding the box.
        /// </summary>
        private void SetMaterial() {
            var cubeModel = Model.Content as GeometryModel3D;
            cubeModel.Material = material;
        }

        /*
        * This function returns a highlighted brush that can be passed into the DiffuseMaterial of the TypeGlyph Model
        * if this type should be highlighted
        */
        public abstract Brush SelectedGlyphBrush
        {
            get;
        }

    }
}
