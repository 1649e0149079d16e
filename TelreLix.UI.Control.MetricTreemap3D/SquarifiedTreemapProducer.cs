namespace TelreLix.UI.Control.MetricTreemap3D
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using TelreLix.UI.Common.VisualModel.Model;

    /// <summary>
    /// The squarified treemap layout (Bruls, Huizing and van Wijk): each element gets a rectangle of its area (the area
    /// sum the visitor wrote; a type counts at least 1, so types without area, such as interfaces by statements, still show;
    /// a container counts the sum of its sub items). The sub items are laid out inside, inset by the border, in rows along
    /// the shorter side so that the rectangles stay close to squares. Rectangles with no room for the border are reported.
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
            // Each element is added before its sub items, so parents always precede their children
            // in the result.
            result.Add(new Tuple<Rect, TreeMapNode>(rect, new TreeMapNode(element, level)));
            // A rectangle that is too small is still recursed into; the inner area below is
            // clamped to zero size.
            if (rect.Width <= border.Left + border.Right || rect.Height <= border.Top + border.Bottom)
            {
                callback.RectangleTooSmall = true;
            }

            // Sub items of zero area are dropped, and squarifying needs them sorted from largest
            // to smallest.
            List<Tuple<IVisualElement, double>> items = element.SubItems.Select(i => new Tuple<IVisualElement, double>(i, Area(i)))
                .Where(i => i.Item2 > 0).OrderByDescending(i => i.Item2).ToList();
            Rect free = new Rect(rect.X + border.Left, rect.Y + border.Top,
                Math.Max(0, rect.Width - border.Left - border.Right), Math.Max(0, rect.Height - border.Top - border.Bottom));
            // Example: free 10x5 and item areas 3 and 2 give scale 10 and areas 30 and 20. With no
            // sub items the sum is zero, but the loop never runs.
            double scale = free.Width * free.Height / items.Sum(i => i.Item2);
            List<double> areas = items.Select(i => i.Item2 * scale).ToList();
            int next = 0;
            while (next < items.Count)
            {
                // grow the row while its worst aspect ratio does not get worse
                double side = Math.Min(free.Width, free.Height);
                int end = next + 1;
                while (end < items.Count && Worst(areas, next, end + 1, side) <= Worst(areas, next, end, side))
                {
                    end++;
                }

                bool vertical = free.Width >= free.Height;
                double rowArea = areas.Skip(next).Take(end - next).Sum();
                // A free area of zero makes every area zero; this check avoids dividing zero by
                // zero.
                double thickness = rowArea == 0 ? 0 : rowArea / (vertical ? free.Height : free.Width);
                double offset = 0;
                for (int i = next; i < end; i++)
                {
                    double length = thickness == 0 ? 0 : areas[i] / thickness;
                    Rect itemRect = vertical ? new Rect(free.X, free.Y + offset, thickness, length) : new Rect(free.X + offset, free.Y, length, thickness);
                    AddRectangles(items[i].Item1, itemRect, level + 1, border, callback, result);
                    offset += length;
                }
                // Math.Max keeps rounding from leaving a negative size.
                free = vertical ? new Rect(free.X + thickness, free.Y, Math.Max(0, free.Width - thickness), free.Height)
                    : new Rect(free.X, free.Y + thickness, free.Width, Math.Max(0, free.Height - thickness));
                next = end;
            }
        }

        // the largest aspect ratio of the areas [from, to) laid out as one row along a side of the given length
        private static double Worst(IList<double> areas, int from, int to, double side)
        {
            IEnumerable<double> row = areas.Skip(from).Take(to - from);
            double sum = row.Sum();
            // Example: side 5 and one area of 30 give a 6 by 5 rectangle, so max(0.83, 1.2) = 1.2.
            return Math.Max(side * side * row.Max() / (sum * sum), sum * sum / (side * side * row.Min()));
        }

        private static double Area(IVisualElement element)
        {
            // A container without types sums to zero and is dropped by the caller's filter.
            return element.IsType ? Math.Max(element.AreaValue, 1) : element.SubItems.Sum(Area);
        }
    }
}
