/*
 * Sample input for the Roslyn tests. It holds one partial class split into two declarations under
 * a file-scoped namespace, with an array field, a property with a private setter, an indexer, and
 * calls to methods of other types.
 */
using Sample.Shapes;

namespace Sample.Drawing;

public partial class Canvas
{
    private Shape[] shapes = new Shape[0];

    public int Count { get; private set; }

    public Shape this[int index] => shapes[index];

    public double TotalArea(Shape[] shapes)
    {
        double total = 0;
        foreach (var shape in shapes)
        {
            total += shape.Area();
        }
        Count = shapes.Length;
        return total;
    }

    public string Describe(IShape shape) => Format(shape.Area());
}

public partial class Canvas
{
    private static string Format(double value) => value.ToString();
}
