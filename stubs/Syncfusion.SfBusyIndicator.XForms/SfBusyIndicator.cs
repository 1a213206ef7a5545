// Stand-in for the Syncfusion busy indicator: a view that shows its Title while IsBusy.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    /// <summary>
    /// Only Gear here; Syncfusion's AnimationType lists many more animations.
    /// </summary>
    public enum AnimationType
    {
        Gear
    }

    public enum TitlePlacement
    {
        Bottom
    }

    public class SfBusyIndicator : ContentView
    {
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SfBusyIndicator), false);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfBusyIndicator), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfBusyIndicator), Color.Default);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(SfBusyIndicator), 14d);
        public static readonly BindableProperty AnimationTypeProperty = BindableProperty.Create(nameof(AnimationType), typeof(AnimationType), typeof(SfBusyIndicator), AnimationType.Gear);
        public static readonly BindableProperty TitlePlacementProperty = BindableProperty.Create(nameof(TitlePlacement), typeof(TitlePlacement), typeof(SfBusyIndicator), TitlePlacement.Bottom);
        public static readonly BindableProperty ViewBoxWidthProperty = BindableProperty.Create(nameof(ViewBoxWidth), typeof(double), typeof(SfBusyIndicator), 0d);
        public static readonly BindableProperty ViewBoxHeightProperty = BindableProperty.Create(nameof(ViewBoxHeight), typeof(double), typeof(SfBusyIndicator), 0d);
        public static readonly BindableProperty EnableAnimationProperty = BindableProperty.Create(nameof(EnableAnimation), typeof(bool), typeof(SfBusyIndicator), true);

        /// <summary>
        /// Builds only a title label that is visible while IsBusy. Unlike Syncfusion's
        /// SfBusyIndicator, no animation is drawn, so AnimationType, EnableAnimation, ViewBoxWidth,
        /// ViewBoxHeight and TitlePlacement are stored but change nothing.
        /// </summary>
        public SfBusyIndicator()
        {
            var title = new Label { BindingContext = this };
            title.SetBinding(Label.TextProperty, nameof(Title));
            title.SetBinding(Label.TextColorProperty, nameof(TextColor));
            title.SetBinding(Label.FontSizeProperty, nameof(TextSize));
            title.SetBinding(IsVisibleProperty, nameof(IsBusy));
            Content = title;
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public AnimationType AnimationType { get => (AnimationType)GetValue(AnimationTypeProperty); set => SetValue(AnimationTypeProperty, value); }
        public TitlePlacement TitlePlacement { get => (TitlePlacement)GetValue(TitlePlacementProperty); set => SetValue(TitlePlacementProperty, value); }
        public double ViewBoxWidth { get => (double)GetValue(ViewBoxWidthProperty); set => SetValue(ViewBoxWidthProperty, value); }
        public double ViewBoxHeight { get => (double)GetValue(ViewBoxHeightProperty); set => SetValue(ViewBoxHeightProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
    }
}
