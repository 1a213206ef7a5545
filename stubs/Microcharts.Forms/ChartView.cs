// Stand-in for the Microcharts chart view: a layout that lists each entry of its chart as "label: value colour".
using Xamarin.Forms;

namespace Microcharts.Forms
{
    public class ChartView : StackLayout
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView), null,
            propertyChanged: (b, o, n) => ((ChartView)b).ShowEntries());

        public Chart Chart { get => (Chart)GetValue(ChartProperty); set => SetValue(ChartProperty, value); }

        void ShowEntries()
        {
            Children.Clear();
            if (Chart?.Entries == null)
            {
                return;
            }
            foreach (var entry in Chart.Entries)
            {
                var value = string.IsNullOrEmpty(entry.ValueLabel) ? entry.Value.ToString() : entry.ValueLabel;
                Children.Add(new Label { Text = $"{entry.Label}: {value} {entry.Color}" });
            }
        }
    }
}
