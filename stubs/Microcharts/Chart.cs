// Stand-in for the Microcharts package (not served by any registry here): the chart base class
// and BarChart. A chart keeps its entries and scale so a view (Microcharts.Forms.ChartView) or the
// text-mode platform can show each bar's label and value; MinValue/MaxValue widen to fit the data
// as in Microcharts 0.7.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microcharts
{
    public abstract class Chart
    {
        private IEnumerable<Entry> entries = Enumerable.Empty<Entry>();
        private float? internalMinValue;
        private float? internalMaxValue;

        public IEnumerable<Entry> Entries
        {
            get { return entries; }
            set { entries = value ?? Enumerable.Empty<Entry>(); }
        }

        public float Margin { get; set; } = 20;

        public float LabelTextSize { get; set; } = 16;

        public float MinValue
        {
            get
            {
                float floor = internalMinValue ?? 0;
                return entries.Any() ? Math.Min(floor, entries.Min(e => e.Value)) : floor;
            }
            set { internalMinValue = value; }
        }

        public float MaxValue
        {
            get
            {
                float ceiling = internalMaxValue ?? 0;
                return entries.Any() ? Math.Max(ceiling, entries.Max(e => e.Value)) : ceiling;
            }
            set { internalMaxValue = value; }
        }
    }

    public class BarChart : Chart
    {
    }
}
