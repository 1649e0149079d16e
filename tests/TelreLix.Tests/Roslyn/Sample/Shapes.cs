/*
 * Sample shapes for the Roslyn tests: an enum, an interface, an abstract base class that
 * implements it, and a derived class, which together give the inheritance chain, visibilities and
 * members the tests check.
 */
namespace Sample.Shapes
{
    public enum Color { Red, Green }

    public interface IShape
    {
        double Area();
    }

    public abstract class Shape : IShape
    {
        /// <summary>
        /// Protected, so Square's constructor can set it; the Name property reads and writes it.
        /// </summary>
        protected string name;

        public string Name { get { return name; } set { name = value; } }

        public abstract double Area();
    }

    public class Square : Shape
    {
        private double side;

        public Square(double side)
        {
            this.side = side;
            name = "square";
        }

        public override double Area()
        {
            return side * side;
        }
    }
}
