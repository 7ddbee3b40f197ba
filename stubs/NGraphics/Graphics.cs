// Stand-in for the NGraphics package (not served by any registry here): the colour, path
// operations and canvas that NControl views draw with (nothing draws here, so the values are not
// kept). No Rect here: NControl's Draw takes Xamarin.Forms.Rect.
using System.Collections.Generic;

namespace NGraphics
{
    public struct Color
    {
        public Color(double red, double green, double blue)
        {
        }
    }

    public abstract class PathOp
    {
    }

    public class MoveTo : PathOp
    {
        public MoveTo(double x, double y)
        {
        }
    }

    public class LineTo : PathOp
    {
        public LineTo(double x, double y)
        {
        }
    }

    public class ClosePath : PathOp
    {
    }

    public interface ICanvas
    {
        void FillPath(IEnumerable<PathOp> ops, Color color);
    }
}
