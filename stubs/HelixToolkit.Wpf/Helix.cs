// Stand-in for HelixToolkit.Wpf (not served by any registry): only the members TelreLix calls (the 3D code city, TelreLix.UI.Control.MetricTreemap3D).
// A viewport control with a camera on the city (mouse wheel zooms), default lights, box meshes and lines drawn as thin quads.
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    /// <summary>A control around a Viewport3D whose camera looks down at the city (about -500..500 in X and Y, heights up in Z);
    /// its transparent background makes clicks on empty space reach the control.</summary>
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D();

        public HelixViewport3D()
        {
            viewport.Camera = new PerspectiveCamera(new Point3D(0, -1300, 1100), new Vector3D(0, 1300, -1100), new Vector3D(0, 0, 1), 60);
            Content = new Border { Background = Brushes.Transparent, Child = viewport };
        }

        // zooms along the looking direction, as the toolkit's viewport does on the mouse wheel
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            PerspectiveCamera camera = (PerspectiveCamera)viewport.Camera;
            camera.Position += camera.LookDirection * (e.Delta / 1200.0);
            base.OnMouseWheel(e);
        }

        public Visual3DCollection Children
        {
            get { return viewport.Children; }
        }
    }

    /// <summary>An ambient and a directional light.</summary>
    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(96, 96, 96)));
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1, 2, -3)));
            Content = lights;
        }
    }

    /// <summary>A box around Center, Length along X, Width along Y and Height along Z; the mesh is rebuilt when a size changes.</summary>
    public class BoxVisual3D : ModelVisual3D
    {
        private readonly GeometryModel3D model = new GeometryModel3D();
        private Point3D center;
        private double length = 1, width = 1, height = 1;
        private bool bottomFace = true;

        public BoxVisual3D()
        {
            Content = model;
            Rebuild();
        }

        public Material Material { get { return model.Material; } set { model.Material = value; } }
        public Point3D Center { get { return center; } set { center = value; Rebuild(); } }
        public double Length { get { return length; } set { length = value; Rebuild(); } }
        public double Width { get { return width; } set { width = value; Rebuild(); } }
        public double Height { get { return height; } set { height = value; Rebuild(); } }
        public bool BottomFace { get { return bottomFace; } set { bottomFace = value; Rebuild(); } }

        private void Rebuild()
        {
            Vector3D x = new Vector3D(length / 2, 0, 0), y = new Vector3D(0, width / 2, 0), z = new Vector3D(0, 0, height / 2);
            MeshGeometry3D mesh = new MeshGeometry3D();
            AddFace(mesh, z, x, y);
            AddFace(mesh, -y, x, z);
            AddFace(mesh, y, -x, z);
            AddFace(mesh, x, y, z);
            AddFace(mesh, -x, -y, z);
            if (bottomFace)
            {
                AddFace(mesh, -z, y, x);
            }
            model.Geometry = mesh;
        }

        // a face at center + normal spanned by u and v (u x v points along normal, so the face is seen from outside)
        private void AddFace(MeshGeometry3D mesh, Vector3D normal, Vector3D u, Vector3D v)
        {
            int first = mesh.Positions.Count;
            Point3D faceCenter = center + normal;
            mesh.Positions.Add(faceCenter - u - v);
            mesh.Positions.Add(faceCenter + u - v);
            mesh.Positions.Add(faceCenter + u + v);
            mesh.Positions.Add(faceCenter - u + v);
            mesh.TextureCoordinates.Add(new System.Windows.Point(0, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(1, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(1, 0));
            mesh.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            foreach (int index in new[] { 0, 1, 2, 0, 2, 3 })
            {
                mesh.TriangleIndices.Add(first + index);
            }
        }
    }

    /// <summary>Line segments (Points taken in pairs) drawn as thin two-sided quads Thickness wide, in Color.</summary>
    public class LinesVisual3D : ModelVisual3D
    {
        private Point3DCollection points = new Point3DCollection();
        private Color color = Colors.Black;
        private double thickness = 1;

        public Point3DCollection Points { get { return points; } set { points = value; Rebuild(); } }
        public Color Color { get { return color; } set { color = value; Rebuild(); } }
        public double Thickness { get { return thickness; } set { thickness = value; Rebuild(); } }

        private void Rebuild()
        {
            MeshGeometry3D mesh = new MeshGeometry3D();
            for (int i = 0; i + 1 < points.Count; i += 2)
            {
                Vector3D direction = points[i + 1] - points[i];
                Vector3D side = Vector3D.CrossProduct(direction, new Vector3D(0, 0, 1));
                if (side.Length == 0)
                {
                    side = new Vector3D(1, 0, 0);
                }
                side.Normalize();
                // Here Thickness is a width in model units fixed in the scene; HelixToolkit's
                // LinesVisual3D draws lines Thickness pixels wide on screen.
                side *= thickness / 2;
                int first = mesh.Positions.Count;
                mesh.Positions.Add(points[i] - side);
                mesh.Positions.Add(points[i] + side);
                mesh.Positions.Add(points[i + 1] + side);
                mesh.Positions.Add(points[i + 1] - side);
                foreach (int index in new[] { 0, 1, 2, 0, 2, 3 })
                {
                    mesh.TriangleIndices.Add(first + index);
                }
            }
            Material material = new DiffuseMaterial(new SolidColorBrush(color));
            Content = new GeometryModel3D(mesh, material) { BackMaterial = material };
        }
    }
}
