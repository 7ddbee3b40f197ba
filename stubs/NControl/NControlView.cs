// Stand-in for the NControl package (not served by any registry here): NControlView, an
// Xamarin.Forms view that a platform renderer draws through NGraphics by calling Draw. The text
// platform has no renderer for drawn views, so Invalidate has nothing to ask for a redraw.
using NGraphics;
using Xamarin.Forms;

namespace NControl.Abstractions
{
    public class NControlView : ContentView
    {
        public void Invalidate()
        {
        }

        public virtual void Draw(ICanvas canvas, Rect rect)
        {
        }
    }
}
