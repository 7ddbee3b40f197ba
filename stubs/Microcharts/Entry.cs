// Stand-in for the Microcharts package (not served by any registry here): one data point of a
// chart, with the 0.7-era members the app sets (value, Color, Label, ValueLabel, TextColor).
using SkiaSharp;

namespace Microcharts
{
    public class Entry
    {
        public Entry(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        public SKColor Color { get; set; } = SKColors.Black;

        public SKColor TextColor { get; set; } = SKColors.Black;
    }
}
