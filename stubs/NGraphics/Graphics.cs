// Stand-in for the NGraphics package (not served by any registry here): the colour, path
// operations and canvas that NControl views draw with, plus a canvas that records each filled path
// so the text-mode platform can describe what was drawn. No Rect here: NControl's Draw takes
// Xamarin.Forms.Rect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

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

        public override string ToString()
        {
            return "#" + Byte(Red) + Byte(Green) + Byte(Blue) + Byte(Alpha);
        }

        private static string Byte(double v)
        {
            return ((int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255)).ToString("X2");
        }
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "M {0} {1}", X, Y);
        }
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "L {0} {1}", X, Y);
        }
    }

    public class ClosePath : PathOp
    {
        public override string ToString()
        {
            return "Z";
        }
    }

    public interface ICanvas
    {
        void FillPath(IEnumerable<PathOp> ops, Color color);
    }

    /// <summary>One path filled on a RecordingCanvas.</summary>
    public class FilledPath
    {
        public FilledPath(IList<PathOp> ops, Color color)
        {
            Ops = ops;
            Color = color;
        }

        public IList<PathOp> Ops { get; }
        public Color Color { get; }

        public override string ToString()
        {
            return "fill " + Color + " " + string.Join(" ", Ops.Select(o => o.ToString()));
        }
    }

    /// <summary>A canvas that keeps every fill, in order, for a text-mode host to print.</summary>
    public class RecordingCanvas : ICanvas
    {
        public List<FilledPath> Fills { get; } = new List<FilledPath>();

        public void FillPath(IEnumerable<PathOp> ops, Color color)
        {
            Fills.Add(new FilledPath((ops ?? Enumerable.Empty<PathOp>()).ToList(), color));
        }
    }
}
