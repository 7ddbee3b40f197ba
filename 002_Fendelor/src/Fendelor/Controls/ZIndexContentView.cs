using Xamarin.Forms;

namespace Fendelor.Controls
{
    /// <summary>
    /// Content view with a drawing order, raised above or lowered below the busy overlay.
    /// </summary>
    public class ZIndexContentView : ContentView
    {
        public int ZIndex { get; set; }
    }
}
