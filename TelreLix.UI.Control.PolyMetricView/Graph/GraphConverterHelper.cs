/*
 * Computes where an edge line meets a vertex box whose centre is s and whose size is sourceSize.
 */
using System.Windows;

namespace TelreLix.UI.Control.PolyMetricView.Graph
{
    internal static class GraphConverterHelper
    {
        /// <summary>
        /// The upper and lower variants ignore t and return the box's top or bottom centre.
        /// </summary>
        public static Point CalculateUpperAttachPoint(Point s, Size sourceSize, Point t)
        {
            return new Point(s.X, s.Y - (sourceSize.Height / 2f));
        }

        public static Point CalculateLowerAttachPoint(Point s, Size sourceSize, Point t)
        {
            return new Point(s.X, s.Y + (sourceSize.Height / 2f));
        }

        /// <summary>
        /// Each q is the fraction along t→s at which the line crosses one box side, and the largest
        /// not past 1 is the border crossing. Example: s=(10,0), a 4×4 box and t=(0,0) give q0=0.8
        /// and q2=1.2, so the point is (8,0).
        /// </summary>
        public static Point CalculateAttachPoint(Point s, Size sourceSize, Point t)
        {
            double[] q = new double[4];
            q[0] = (s.X - (sourceSize.Width / 2f) - t.X) / (s.X - t.X);
            q[1] = (s.Y - (sourceSize.Height / 2f) - t.Y) / (s.Y - t.Y);
            q[2] = (s.X + (sourceSize.Width / 2f) - t.X) / (s.X - t.X);
            q[3] = (s.Y + (sourceSize.Height / 2f) - t.Y) / (s.Y - t.Y);
            double max = 0;
            for (int i = 0; i < 4; i++)
            {
                if (q[i] <= 1)
                    max = System.Math.Max(max, q[i]);
            }
            return t + max * (s - t);
        }
    }
}
