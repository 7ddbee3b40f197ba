// Stand-in for the NControl package (not served by any registry here): NControlView, an
// Xamarin.Forms view that draws itself through NGraphics. Invalidate() (and every size change)
// runs Draw on a RecordingCanvas the size of the view and keeps it in Drawing, so the text-mode
// platform can print the filled paths.
using System;
using NGraphics;
using Xamarin.Forms;

namespace NControl.Abstractions
{
    public class NControlView : ContentView
    {
        public static readonly BindableProperty DrawingProperty = BindableProperty.Create(
            nameof(Drawing), typeof(RecordingCanvas), typeof(NControlView), null);

        /// <summary>The result of the last Draw: each path filled, in order.</summary>
        public RecordingCanvas Drawing
        {
            get { return (RecordingCanvas)GetValue(DrawingProperty); }
            private set { SetValue(DrawingProperty, value); }
        }

        public void Invalidate()
        {
            var canvas = new RecordingCanvas();
            Draw(canvas, new Rect(0, 0, Math.Max(0, Width), Math.Max(0, Height)));
            Drawing = canvas;
        }

        public virtual void Draw(ICanvas canvas, Rect rect)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            Invalidate();
        }
    }
}
