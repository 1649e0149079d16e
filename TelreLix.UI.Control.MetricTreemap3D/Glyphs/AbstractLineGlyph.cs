using HelixToolkit.Wpf;
using TelreLix.Domain.Model;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    /// <summary>
    /// A glyph drawn as a raised cubic Bezier curve from SourcePoint to DestinationPoint. Its Model
    /// is always the LinesVisual3D built in the constructor, so the setters below can cast it.
    /// </summary>
    public abstract class AbstractLineGlyph : AbstractGlyph
    {
        public INamedCodeModelElement Source
        {
            get; private set;
        }

        public Point3D SourcePoint
        {
            get; private set;
        }

        public INamedCodeModelElement Destination
        {
            get; private set;
        }
        public Point3D DestinationPoint
        {
            get; private set;
        }

        private Color lineColor;
        private double lineThickness;

        /// <summary>
        /// Sets the color of the connection line.
        /// </summary>
        /// <param name="newColor">The new color of the connection line.</param>
        public void SetLineColor(Color newColor)
        {
            // The field and the visual are both updated, so a later read of lineColor agrees with
            // what is drawn.
            lineColor = newColor;
            var line = (LinesVisual3D)Model;
            line.Color = newColor;
        }

        /// <summary>
        /// Sets the line thickness of the connection line.
        /// </summary>
        /// <param name="newLineThickness">The new line thickness.</param>
        public void SetLineThickness(double newLineThickness)
        {
            lineThickness = newLineThickness;
            var line = (LinesVisual3D)Model;
            line.Thickness = newLineThickness;
        }

        /// <summary>
        /// The name becomes "A to B" from the two element names, so neither source nor destination
        /// may be null.
        /// </summary>
        public AbstractLineGlyph(double height, Point3D sourcePoint, INamedCodeModelElement source, Point3D destinationPoint, INamedCodeModelElement destination, Color color, double lineThickness) : base(source.Name + " to " + destination.Name)
        {
            Source = source;
            SourcePoint = sourcePoint;

            Destination = destination;
            DestinationPoint = destinationPoint;

            // Colour and thickness must be stored before the curve is built, because
            // CreateLinesVisual3D reads these fields.
            this.lineColor = color;
            this.lineThickness = lineThickness;

            Model = CreateLinesVisual3D(sourcePoint, destinationPoint, height);
        }

        /// <summary>
        /// Calculates the points of a curve from p0 to p3 that is raised by the given height.
        /// </summary>
        /// <param name="p0">Start Point</param>
        /// <param name="p3">End Point</param>
        /// <param name="height">Height of the Curve</param>
        private static Point3DCollection GetCurvePoints(Point3D p0, Point3D p3, double height)
        {
            // Coincident points give a zero vector. Normalising it would divide by a zero length,
            // so it stays zero and both control points stand straight above the ends.
            var direction = CalculateDirectionVector(p0, p3);
            if (direction.Length > 0)
                direction.Normalize();

            // This is a fifth of the unit direction, so the control points lean 0.2 units along
            // the line whatever its length.
            double tempX = direction.X / 5;
            double tempY = direction.Y / 5;
            double tempZ = direction.Z / 5;

            // The two points in between to be used as reference points for the bezier curve.
            Point3D p1 = new Point3D(p0.X + tempX, p0.Y + tempY, p0.Z + tempZ + height);
            // Example: from (0,0,0) to (10,0,0) with height 150, p1 is (0.2,0,150) and p2 is
            // (9.8,0,150). With both ends at equal Z, the curve's middle peaks at 0.75 × height
            // above them, here 112.5.
            Point3D p2 = new Point3D(p3.X - tempX, p3.Y - tempY, p3.Z - tempZ + height);

            return CalculateCurvePoints(p0, p1, p2, p3);
        }

        /// <summary>
        /// This method calculates the average point for t between p0 and p3
        /// with the help of two reference points p1 and p2
        /// </summary>
        /// <param name="t">the value between 0 and 1</param>
        /// <param name="p0">p0</param>
        /// <param name="p1">a reference point p1</param>
        /// <param name="p2">another reference point p2</param>
        /// <param name="p3">p3</param>
        private static Point3D GetPoint(double t, Point3D p0, Point3D p1, Point3D p2, Point3D p3)
        {
            // the cubic bezier formula can be written as :
            //   B(t) = (1-t)^3 * p0 + 3(1-t)^2 * t * p1 + 3(1-t) * t^2 * p2 + t^3 * p3
            // which is slow to calculate, so it's practical to use the polynomial form:
            // B(t) = ((a * t + b) * t + c) * t + p0
            // where:
            //   c = 3 * (p1 - p0)
            //   b = 3 * (p2 - p1) - c
            //   a = p3 - p0 - c - b

            var ax = 3 * (p1.X - p0.X);
            var ay = 3 * (p1.Y - p0.Y);
            var az = 3 * (p1.Z - p0.Z);

            var bx = 3 * (p2.X - p1.X) - ax;
            var by = 3 * (p2.Y - p1.Y) - ay;
            var bz = 3 * (p2.Z - p1.Z) - az;

            var cx = p3.X - p0.X - ax - bx;
            var cy = p3.Y - p0.Y - ay - by;
            var cz = p3.Z - p0.Z - az - bz;

            // ax..az hold the c of the formula above and cx..cz its a, so the t^3 term below uses
            // cx. At t = 0 this gives p0, and at t = 1 it gives exactly p3.
            var ttt = t * t * t;
            var tt = t * t;

            double xt = ((cx * ttt) + (bx * tt) + (ax * t) + p0.X);
            double yt = ((cy * ttt) + (by * tt) + (ay * t) + p0.Y);
            double zt = ((cz * ttt) + (bz * tt) + (az * t) + p0.Z);

            return new Point3D(xt, yt, zt);
        }

        /// <summary>
        /// this method returns all the points of the curve specified by the 4 points
        /// </summary>
        /// <returns>a point collection that can be added to LinesVisual3D elements</returns>
        private static Point3DCollection CalculateCurvePoints(Point3D p0, Point3D p1, Point3D p2, Point3D p3)
        {
            // LinesVisual3D draws one segment per pair of points. Starting with p0, adding each
            // sample twice and ending with p3 keeps the count even. Each segment then starts where
            // the previous one ended: (p0,B0), (B0,B0.05), … , (Blast,p3).
            Point3DCollection highDefCurvePoints = new Point3DCollection();
            highDefCurvePoints.Add(p0);

            // the smaller this value, the more points are taken in between, which results in a smoother curve.
            double step = 0.05;
            // About 21 samples. t accumulates in floating point, so whether t = 1 itself is
            // sampled is not certain. The p3 added afterwards ends the curve at the destination
            // either way.
            for (double t = 0; t <= 1; t += step)
            {
                highDefCurvePoints.Add(GetPoint(t, p0, p1, p2, p3));
                highDefCurvePoints.Add(GetPoint(t, p0, p1, p2, p3));
            }
            highDefCurvePoints.Add(p3);

            return highDefCurvePoints;
        }

        /// <summary>
        /// calculates the direction vector p1p2 = p2-p1 between two points
        /// </summary>
        private static Vector3D CalculateDirectionVector(Point3D p1, Point3D p2)
        {
            return new Vector3D(p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z);
        }

        /// <summary>
        /// creates a Curve of LinesVisual3D that connects source and target
        /// </summary>
        private LinesVisual3D CreateLinesVisual3D(Point3D sourcePoint, Point3D targetPoint, double height)
        {
            // Colour and thickness come from the fields, so they must be set before this is
            // called.
            var linesVisual3D = new LinesVisual3D();
            linesVisual3D.Color = lineColor;
            linesVisual3D.Thickness = lineThickness;

            linesVisual3D.Points = GetCurvePoints(sourcePoint, targetPoint, height);
            return linesVisual3D;
        }
    }
}
