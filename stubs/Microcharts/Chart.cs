// Stand-in for the Microcharts chart model: entries with a value, labels and colours, gathered in a bar chart.
using System.Collections.Generic;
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
        public SKColor Color { get; set; }
        public SKColor TextColor { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; }
    }

    public class BarChart : Chart
    {
    }
}
