// Stand-in for the Microcharts.Forms package (not served by any registry here): the view that
// shows a Microcharts chart. It holds the Chart; the platform stand-in shows its entries as one
// line ("label: value | ...").
using Xamarin.Forms;

namespace Microcharts.Forms
{
    public class ChartView : ContentView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart),
            typeof(Chart), typeof(ChartView), null);

        public Chart Chart
        {
            get { return (Chart)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }
    }
}
