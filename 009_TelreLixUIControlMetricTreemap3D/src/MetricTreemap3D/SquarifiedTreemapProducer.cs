namespace TelreLix.UI.Control.MetricTreemap3D
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using TelreLix.UI.Common.VisualModel.Model;

    /// <summary>
    /// The squarified treemap layout (Bruls, Huizing and van Wijk): each element gets a rectangle of its area
    /// (the area metric written by the visitor); its sub items are laid out inside it, inset by the border,
    /// in rows along the shorter side so that the rectangles stay close to squares. Elements without area get none.
    /// </summary>
    public class SquarifiedTreemapProducer
    {
        public IEnumerable<Tuple<Rect, TreeMapNode>> ComputeRectangles(IVisualElement root, Rect rect, Thickness border, ITooSmallCallback callback)
        {
            List<Tuple<Rect, TreeMapNode>> result = new List<Tuple<Rect, TreeMapNode>>();
            AddRectangles(root, rect, 0, border, callback, result);
            return result;
        }

        private void AddRectangles(IVisualElement element, Rect rect, int level, Thickness border, ITooSmallCallback callback, IList<Tuple<Rect, TreeMapNode>> result)
        {
            result.Add(new Tuple<Rect, TreeMapNode>(rect, new TreeMapNode(element, level)));
            if (rect.Width <= border.Left + border.Right || rect.Height <= border.Top + border.Bottom)
            {
                callback.RectangleTooSmall = true;
            }

            List<IVisualElement> items = element.SubItems.Where(i => Area(i) > 0).OrderByDescending(Area).ToList();
            Rect free = new Rect(rect.X + border.Left, rect.Y + border.Top,
                Math.Max(0, rect.Width - border.Left - border.Right), Math.Max(0, rect.Height - border.Top - border.Bottom));
            double scale = free.Width * free.Height / items.Sum(Area);
            int next = 0;
            while (next < items.Count)
            {
                // grow the row while its worst aspect ratio does not get worse
                double side = Math.Min(free.Width, free.Height);
                int end = next + 1;
                while (end < items.Count && Worst(items, next, end + 1, scale, side) <= Worst(items, next, end, scale, side))
                {
                    end++;
                }

                double rowArea = items.Skip(next).Take(end - next).Sum(Area) * scale;
                bool vertical = free.Width >= free.Height;
                double thickness = rowArea == 0 ? 0 : rowArea / (vertical ? free.Height : free.Width);
                double offset = 0;
                for (int i = next; i < end; i++)
                {
                    double length = thickness == 0 ? 0 : Area(items[i]) * scale / thickness;
                    Rect itemRect = vertical ? new Rect(free.X, free.Y + offset, thickness, length) : new Rect(free.X + offset, free.Y, length, thickness);
                    AddRectangles(items[i], itemRect, level + 1, border, callback, result);
                    offset += length;
                }
                free = vertical ? new Rect(free.X + thickness, free.Y, Math.Max(0, free.Width - thickness), free.Height)
                    : new Rect(free.X, free.Y + thickness, free.Width, Math.Max(0, free.Height - thickness));
                next = end;
            }
        }

        // the largest aspect ratio of the items [from, to) laid out as one row along a side of the given length
        private static double Worst(IList<IVisualElement> items, int from, int to, double scale, double side)
        {
            IEnumerable<double> areas = items.Skip(from).Take(to - from).Select(i => Area(i) * scale);
            double sum = areas.Sum();
            return Math.Max(side * side * areas.Max() / (sum * sum), sum * sum / (side * side * areas.Min()));
        }

        private static double Area(IVisualElement element)
        {
            return element.AreaValue;
        }
    }
}
