/*
 * NControl view that fills a white triangle with corners at the top-left, bottom-right and
 * top-right of its bounds. Its base background is transparent. It hides the inherited
 * BackgroundColor with a field-backed property that redraws when set, and it adds a bindable
 * CornerRadius that defaults to 8.
 */
using NControl.Abstractions;
using NGraphics;
using Xamarin.Forms;

namespace Syvidor.Controls
{
    public class DiagonalControl : NControlView
    {
        private Xamarin.Forms.Color _backgroundColor;
        public DiagonalControl()
        {
            // Makes the real bindable background transparent, so outside the triangle the view
            // shows what lies beneath it. The new BackgroundColor property never changes this
            // value.
            base.BackgroundColor = Xamarin.Forms.Color.Transparent;
        }

        public new Xamarin.Forms.Color BackgroundColor
        {
            get { return this._backgroundColor; }
            set
            {
                this._backgroundColor = value;
                // Invalidate asks NControl for a fresh Draw pass after each change.
                Invalidate();
            }
        }

        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusBindableProperty); }
            set { SetValue(CornerRadiusBindableProperty, value); }
        }

        public static readonly BindableProperty CornerRadiusBindableProperty = BindableProperty.Create("CornerRadius", typeof(int), typeof(DiagonalControl), 8, BindingMode.OneWay);

        public override void Draw(ICanvas canvas, Rect rect)
        {
            base.Draw(canvas, rect);

            // For a 100×40 rect the path runs from (0,0) to (100,40) to (100,0) and then closes,
            // which fills the half above the diagonal.
            canvas.FillPath(new PathOp[] {
                new MoveTo(0,0),
                new LineTo(rect.Width,rect.Height),
                new LineTo(rect.Width,0),
                new ClosePath()
            },new NGraphics.Color(Xamarin.Forms.Color.White.R, Xamarin.Forms.Color.White.G, Xamarin.Forms.Color.White.B));
        }
    }
}
