/*
 * Turns a bound edge's source and target geometry plus optional routing points into a two-figure
 * path. The line leaves the top centre of the target box, runs through the control points in
 * reverse and ends at the bottom centre of the source box. A small closed triangle at that end
 * marks the source. Unresolved bindings arrive as DependencyProperty.UnsetValue and are read as 0.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace TelreLix.UI.Control.PolyMetricView.Graph
{
    public class InverseEdgeRouteToPathConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The nine values are read by position, so the binding must supply them in the order
            // the assertion lists.
            Debug.Assert(values != null && values.Length == 9,
                         "EdgeRouteToPathConverter should have 9 parameters: pos (1,2), size (3,4) of source; pos (5,6), size (7,8) of target; routeInformation (9).");
            Point sourcePosition = new Point()
                         {
                             X = values[0] != DependencyProperty.UnsetValue ? (double)values[0] : 0,
                             Y = values[1] != DependencyProperty.UnsetValue ? (double)values[1] : 0
                         };

            Size sourceSize = new Size()
                        {
                            Width = values[2] != DependencyProperty.UnsetValue ? (double)values[2] : 0,
                            Height = values[3] != DependencyProperty.UnsetValue ? (double)values[3] : 0
                        };

            Point targetPosition = new Point()
                         {
                             X = values[4] != DependencyProperty.UnsetValue ? (double)values[4] : 0,
                             Y = values[5] != DependencyProperty.UnsetValue ? (double)values[5] : 0
                         };

            Size targetSize = new Size()
                        {
                            Width = values[6] != DependencyProperty.UnsetValue ? (double)values[6] : 0,
                            Height = values[7] != DependencyProperty.UnsetValue ? (double)values[7] : 0
                        };

            // Routing information consists of a series of (control - points) connecting the source and target.
            // This information is provided by the EdgeRoutingAlgorithm, which is an optional part of the layout.
            Point[] edgeControlPoints = values[8] != DependencyProperty.UnsetValue ? (Point[])values[8] : null;
            bool hasControlPoints = edgeControlPoints != null && edgeControlPoints.Length != 0;
            // Both helper calls ignore their third argument, so each attach point depends only on
            // its box's position and height.
            Point startPoint = GraphConverterHelper.CalculateLowerAttachPoint(sourcePosition, sourceSize, hasControlPoints ? edgeControlPoints[0] : targetPosition);
            Point endPoint = GraphConverterHelper.CalculateUpperAttachPoint(targetPosition, targetSize, hasControlPoints ? edgeControlPoints[edgeControlPoints.Length - 1] : sourcePosition);
            PathSegment[] edgeSegments = new PathSegment[1 + (hasControlPoints ? edgeControlPoints.Length : 0)];

            // Edge can consist of several control points defining the path to be traversed.
            if (hasControlPoints)
            {
                // Reversing makes the figure, which starts at endPoint, walk from target back to
                // source: with points A, B, C the segments are C, B, A, then the start point.
                for (int i = 0; i < edgeControlPoints.Length; i++)
                    edgeSegments[i] = new LineSegment(edgeControlPoints[edgeControlPoints.Length - 1 - i], true);
            }

            // The arrowhead follows the first leg leaving the source, toward the first control
            // point or, if there is none, the end point.
            Point nextPoint = hasControlPoints ? edgeControlPoints[0] : endPoint;
            Vector vector = nextPoint - startPoint;
            // This gives length 5 with a perpendicular of 1.5. For start (0,0) and next (0,10)
            // that is (0,5) and (-1.5,0), so the corners are (0,0), (1.5,5) and (-1.5,5).
            // Coinciding points give zero length and NaN coordinates.
            vector = vector / vector.Length * 5;
            Vector vector2 = new Vector(-vector.Y, vector.X) * 0.3;

            // Add segment to edge-end.
            edgeSegments[edgeSegments.Length - 1] = new LineSegment(startPoint, true);
            PathFigureCollection pathFigureCollection = new PathFigureCollection(2);
            pathFigureCollection.Add(new PathFigure(endPoint, edgeSegments, false));
            // The closed triangle runs start, then the two base corners, and the segment between
            // the corners is unstroked.
            pathFigureCollection.Add(new PathFigure(startPoint, new PathSegment[] {
                new LineSegment(startPoint + vector - vector2, true),
                new LineSegment(startPoint + vector + vector2, false) }, true));
            return pathFigureCollection;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
