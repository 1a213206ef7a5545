// Stand-in for the Syncfusion chart: a layout that lists each data point of its series as "x: y".
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum ChartLegendOverflowMode
    {
        Scroll,
        Wrap
    }

    /// <summary>
    /// Syncfusion's LegendPlacement also has Top and Left.
    /// </summary>
    public enum LegendPlacement
    {
        Bottom,
        Right
    }

    /// <summary>
    /// Only Custom here; Syncfusion's ChartColorPalette also has built-in palettes such as Metro.
    /// </summary>
    public enum ChartColorPalette
    {
        Custom
    }

    public enum PieGroupMode
    {
        Value
    }

    public class ChartColorCollection : ObservableCollection<Color>
    {
        public void Add(string color) => Add(Color.FromHex(color));
    }

    public class ChartGradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class ChartGradientColor
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public ObservableCollection<ChartGradientStop> GradientStops { get; } = new ObservableCollection<ChartGradientStop>();
    }

    public class ChartColorModel
    {
        public ChartColorPalette Palette { get; set; }
        public ObservableCollection<ChartGradientColor> CustomGradientColors { get; } = new ObservableCollection<ChartGradientColor>();
    }

    public class ChartDataMarker
    {
        public DataTemplate LabelTemplate { get; set; }
    }

    public class ChartTitle
    {
        public string Text { get; set; }
        public Thickness Margin { get; set; }
    }

    public class ChartLegend
    {
        public bool IsVisible { get; set; } = true;
        public Thickness ItemMargin { get; set; }
        public ChartLegendOverflowMode OverflowMode { get; set; }
        public LegendPlacement DockPosition { get; set; }
    }

    public class ChartBehavior
    {
    }

    public class ChartTooltipBehavior : ChartBehavior
    {
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), null,
            propertyChanged: (b, o, n) => ((ChartSeries)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public bool EnableAnimation { get; set; }
        public ChartColorModel ColorModel { get; set; }
        public ChartDataMarker DataMarker { get; set; }

        internal SfChart Chart { get; set; }

        internal string Describe(object item) => $"{Value(item, XBindingPath)}: {Value(item, YBindingPath)}";

        static object Value(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return item;
            }
            var type = item.GetType();
            return type.GetProperty(path)?.GetValue(item) ?? type.GetField(path)?.GetValue(item);
        }

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= OnCollectionChanged;
            }
            if (newItems != null)
            {
                newItems.CollectionChanged += OnCollectionChanged;
            }
            Chart?.ShowPoints();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Chart?.ShowPoints();
    }

    /// <summary>
    /// ExplodeOnTouch, GroupMode and GroupTo are only stored, because pie slices are never drawn,
    /// exploded or grouped here.
    /// </summary>
    public class PieSeries : ChartSeries
    {
        public bool ExplodeOnTouch { get; set; }
        public PieGroupMode GroupMode { get; set; }
        public double GroupTo { get; set; }
    }

    /// <summary>
    /// Unlike Syncfusion's SfChart, which plots its series, this shows one text label per data
    /// point, such as "Apples: 3". Title, Legend, ChartBehaviors, ColorModel and DataMarker are
    /// stored but never shown.
    /// </summary>
    [ContentProperty(nameof(Series))]
    public class SfChart : StackLayout
    {
        public SfChart()
        {
            Series.CollectionChanged += (s, e) =>
            {
                foreach (var series in Series)
                {
                    series.Chart = this;
                    SetInheritedBindingContext(series, BindingContext);
                }
                ShowPoints();
            };
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();
        public ObservableCollection<ChartBehavior> ChartBehaviors { get; } = new ObservableCollection<ChartBehavior>();
        public ChartTitle Title { get; set; }
        public ChartLegend Legend { get; set; } = new ChartLegend();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var series in Series)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }

        internal void ShowPoints()
        {
            Children.Clear();
            foreach (var series in Series)
            {
                if (series.ItemsSource == null)
                {
                    continue;
                }
                foreach (var item in series.ItemsSource)
                {
                    Children.Add(new Label { Text = series.Describe(item) });
                }
            }
        }
    }
}
