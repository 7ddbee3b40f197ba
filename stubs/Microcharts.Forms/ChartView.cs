// Stand-in for the Microcharts.Forms package (not served by any registry here): the view that
// shows a Microcharts chart. Instead of painting with SkiaSharp it shows one text row per bar
// ("label: value, bar of #"), rebuilt whenever Chart is set; Chart.Entries stays readable.
using System;
using Xamarin.Forms;

namespace Microcharts.Forms
{
    public class ChartView : ContentView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart),
            typeof(Chart), typeof(ChartView), null, propertyChanged: (b, o, n) => ((ChartView)b).Rebuild());

        public ChartView()
        {
            Rebuild();
        }

        public Chart Chart
        {
            get { return (Chart)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }

        private void Rebuild()
        {
            var rows = new StackLayout { Spacing = 0 };
            var chart = Chart;
            if (chart != null)
            {
                float min = chart.MinValue, max = chart.MaxValue;
                foreach (var entry in chart.Entries)
                {
                    int cells = max > min ? (int)Math.Round(20 * (entry.Value - min) / (max - min)) : 0;
                    var c = entry.TextColor;
                    rows.Children.Add(new Label
                    {
                        Text = (entry.Label ?? "") + ": " + (entry.ValueLabel ?? entry.Value.ToString()) + " "
                            + new string('#', Math.Max(0, cells)),
                        TextColor = Color.FromRgba(c.Red, c.Green, c.Blue, c.Alpha),
                        FontSize = chart.LabelTextSize
                    });
                }
            }
            Content = rows;
        }
    }
}
