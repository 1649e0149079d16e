// Stand-in for GraphSharp.Controls (Graph#'s WPF controls; served by no registry): only the members TelreLix calls.
// GraphCanvas places each child with its top-left corner at the attached X/Y and sizes itself to the children's bounds.
using System;
using System.Windows;
using System.Windows.Controls;

namespace GraphSharp.Controls
{
    public class GraphCanvas : Panel
    {
        public static readonly DependencyProperty XProperty = DependencyProperty.RegisterAttached(
            "X", typeof(double), typeof(GraphCanvas),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty YProperty = DependencyProperty.RegisterAttached(
            "Y", typeof(double), typeof(GraphCanvas),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        private Point origin;

        public static double GetX(DependencyObject element)
        {
            return (double)element.GetValue(XProperty);
        }

        public static void SetX(DependencyObject element, double value)
        {
            element.SetValue(XProperty, value);
        }

        public static double GetY(DependencyObject element)
        {
            return (double)element.GetValue(YProperty);
        }

        public static void SetY(DependencyObject element, double value)
        {
            element.SetValue(YProperty, value);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double left = double.PositiveInfinity, top = double.PositiveInfinity;
            double right = double.NegativeInfinity, bottom = double.NegativeInfinity;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double x = Coordinate(GetX(child)), y = Coordinate(GetY(child));
                left = Math.Min(left, x);
                top = Math.Min(top, y);
                right = Math.Max(right, x + child.DesiredSize.Width);
                bottom = Math.Max(bottom, y + child.DesiredSize.Height);
            }
            if (double.IsInfinity(left))
            {
                origin = new Point();
                return new Size();
            }
            origin = new Point(left, top);
            return new Size(right - left, bottom - top);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Arrange(new Rect(new Point(Coordinate(GetX(child)) - origin.X, Coordinate(GetY(child)) - origin.Y), child.DesiredSize));
            }
            return finalSize;
        }

        private static double Coordinate(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }
    }
}
