// Stand-in for the Syncfusion segmented control: the view and selection indicator properties the app's styles set.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SelectionIndicatorSettings), Color.Default);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(SelectionIndicatorSettings), 0d);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SelectionIndicatorSettings), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    /// <summary>
    /// This stub registers only styling properties, with no property wrappers, items source,
    /// selected index or selection event, and draws nothing, unlike the Syncfusion control, which
    /// shows a segment for each item and tracks the selected one.
    /// </summary>
    public class SfSegmentedControl : View
    {
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(SfSegmentedControl), 14d);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(SfSegmentedControl), null);
        public static readonly BindableProperty FontColorProperty = BindableProperty.Create("FontColor", typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty SelectionTextColorProperty = BindableProperty.Create("SelectionTextColor", typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create("BorderThickness", typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty SegmentBackgroundColorProperty = BindableProperty.Create("SegmentBackgroundColor", typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty SegmentBorderColorProperty = BindableProperty.Create("SegmentBorderColor", typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty SegmentBorderThicknessProperty = BindableProperty.Create("SegmentBorderThickness", typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty SegmentCornerRadiusProperty = BindableProperty.Create("SegmentCornerRadius", typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty SegmentHeightProperty = BindableProperty.Create("SegmentHeight", typeof(double), typeof(SfSegmentedControl), 40d);
        public static readonly BindableProperty SegmentWidthProperty = BindableProperty.Create("SegmentWidth", typeof(double), typeof(SfSegmentedControl), 40d);
        public static readonly BindableProperty SegmentPaddingProperty = BindableProperty.Create("SegmentPadding", typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty SelectionAnimationDurationProperty = BindableProperty.Create("SelectionAnimationDuration", typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create("SelectionIndicatorSettings", typeof(SelectionIndicatorSettings), typeof(SfSegmentedControl), null);
    }
}
