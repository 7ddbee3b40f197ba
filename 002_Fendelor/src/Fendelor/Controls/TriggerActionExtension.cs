using Xamarin.Forms;

namespace Fendelor.Controls
{
    /// <summary>
    /// Bindable busy state of a page: the overlay, the grid and the busy label with its text.
    /// </summary>
    public class TriggerActionExtension : BindableObject
    {
        public static readonly BindableProperty IsBusyAbsoluteLayoutProperty = BindableProperty.Create("IsBusyAbsoluteLayout", typeof(bool), typeof(TriggerActionExtension), false);
        public static readonly BindableProperty IsBusyGridProperty = BindableProperty.Create("IsBusyGrid", typeof(bool), typeof(TriggerActionExtension), false);
        public static readonly BindableProperty IsBusyLabelProperty = BindableProperty.Create("IsBusyLabel", typeof(bool), typeof(TriggerActionExtension), false);
        public static readonly BindableProperty LabelBusyTextGreenProperty = BindableProperty.Create("LabelBusyTextGreen", typeof(string), typeof(TriggerActionExtension), null);
    }
}
