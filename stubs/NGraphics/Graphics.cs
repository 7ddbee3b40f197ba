// Stand-in for the NGraphics package (not served by any registry here): the colour, path
// operations and canvas that NControl views draw with. No Rect here: NControl's Draw takes
// Xamarin.Forms.Rect.
using System.Collections.Generic;

namespace NGraphics
{
    public struct Color
    {
        public Color(double red, double green, double blue, double alpha = 1.0)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public double Red { get; }
        public double Green { get; }
        public double Blue { get; }
        public double Alpha { get; }
    }

    public abstract class PathOp
    {
    }

    public class MoveTo : PathOp
    {
        public MoveTo(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class LineTo : PathOp
    {
        public LineTo(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class ClosePath : PathOp
    {
    }

    public interface ICanvas
    {
        void FillPath(IEnumerable<PathOp> ops, Color color);
    }
}
