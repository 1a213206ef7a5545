// Stand-in for the Syncfusion gradient graphics: gradient stops, a linear gradient brush and a view painted with it.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    public class SfGradientStop : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SfGradientStop), Color.Default);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(SfGradientStop), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    [ContentProperty(nameof(GradientStops))]
    public class SfGradientBrush : BindableObject
    {
        public ObservableCollection<SfGradientStop> GradientStops { get; set; } = new ObservableCollection<SfGradientStop>();
    }

    public class SfLinearGradientBrush : SfGradientBrush
    {
        public Point StartPoint { get; set; } = new Point(0, 0);
        public Point EndPoint { get; set; } = new Point(1, 0);
    }

    /// <summary>
    /// BackgroundBrush is only stored and nothing here paints it, whereas Syncfusion's
    /// SfGradientView fills itself with the gradient.
    /// </summary>
    public class SfGradientView : View
    {
        public static readonly BindableProperty BackgroundBrushProperty = BindableProperty.Create(nameof(BackgroundBrush), typeof(SfGradientBrush), typeof(SfGradientView), null);

        public SfGradientBrush BackgroundBrush { get => (SfGradientBrush)GetValue(BackgroundBrushProperty); set => SetValue(BackgroundBrushProperty, value); }
    }
}
