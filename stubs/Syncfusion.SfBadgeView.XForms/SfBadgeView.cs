// Stand-in for the Syncfusion badge view: a ContentView carrying badge settings that bind against the view's context.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.BadgeView
{
    /// <summary>
    /// Holds only End; Syncfusion's BadgeAlignment also has Start and Center.
    /// </summary>
    public enum BadgeAlignment
    {
        End
    }

    public enum BadgePosition
    {
        TopLeft,
        TopRight,
        BottomRight
    }

    /// <summary>
    /// Only None here; Syncfusion's BadgeType also has coloured types such as Error and Success.
    /// </summary>
    public enum BadgeType
    {
        None
    }

    public class BadgeSetting : BindableObject
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(BadgeSetting), Color.Default);
        public static readonly BindableProperty BadgeAlignmentProperty = BindableProperty.Create(nameof(BadgeAlignment), typeof(BadgeAlignment), typeof(BadgeSetting), BadgeAlignment.End);
        public static readonly BindableProperty BadgeIconProperty = BindableProperty.Create(nameof(BadgeIcon), typeof(object), typeof(BadgeSetting), null);
        public static readonly BindableProperty BadgePositionProperty = BindableProperty.Create(nameof(BadgePosition), typeof(BadgePosition), typeof(BadgeSetting), BadgePosition.TopRight);
        public static readonly BindableProperty BadgeTypeProperty = BindableProperty.Create(nameof(BadgeType), typeof(BadgeType), typeof(BadgeSetting), BadgeType.None);
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(BadgeSetting), Color.Default);
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(BadgeSetting), 0d);

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public BadgeAlignment BadgeAlignment { get => (BadgeAlignment)GetValue(BadgeAlignmentProperty); set => SetValue(BadgeAlignmentProperty, value); }
        public object BadgeIcon { get => GetValue(BadgeIconProperty); set => SetValue(BadgeIconProperty, value); }
        public BadgePosition BadgePosition { get => (BadgePosition)GetValue(BadgePositionProperty); set => SetValue(BadgePositionProperty, value); }
        public BadgeType BadgeType { get => (BadgeType)GetValue(BadgeTypeProperty); set => SetValue(BadgeTypeProperty, value); }
        public Color Stroke { get => (Color)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }

        public void SetDynamicResource(BindableProperty property, string key) => ((IDynamicResourceHandler)this).SetDynamicResource(property, key);
    }

    /// <summary>
    /// Only Content is shown, and no badge is drawn from BadgeSettings, whereas Syncfusion's
    /// SfBadgeView draws a badge over its content.
    /// </summary>
    public class SfBadgeView : ContentView
    {
        public static readonly BindableProperty BadgeSettingsProperty = BindableProperty.Create(nameof(BadgeSettings), typeof(BadgeSetting), typeof(SfBadgeView), null,
            propertyChanged: (b, o, n) => ((SfBadgeView)b).ShareContext());

        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ShareContext();
        }

        void ShareContext()
        {
            if (BadgeSettings != null)
            {
                SetInheritedBindingContext(BadgeSettings, BindingContext);
            }
        }
    }
}
