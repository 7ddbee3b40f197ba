using System;
using Xamarin.Forms;

namespace Fendelor.Controls
{
    /// <summary>
    /// Slider over a date range: Value2 is its start and Value its end.
    /// </summary>
    public class DateRangeSlider : ContentView
    {
        public DateTime Value { get; set; }
        public DateTime Value2 { get; set; }
    }
}
