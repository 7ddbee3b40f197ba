// Stand-in for the Microcharts package (not served by any registry here): the chart base class
// and BarChart. A chart keeps its entries, which the platform stand-in shows (each bar's label and
// value), and the settings the app gives it (Margin, LabelTextSize, MinValue, MaxValue).
using System.Collections.Generic;

namespace Microcharts
{
    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; }

        public float Margin { get; set; } = 20;

        public float LabelTextSize { get; set; } = 16;

        public float MinValue { get; set; }

        public float MaxValue { get; set; }
    }

    public class BarChart : Chart
    {
    }
}
