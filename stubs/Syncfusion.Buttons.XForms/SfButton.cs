// Stand-in for the Syncfusion button: a Xamarin.Forms Button that can also hold a content view, a gradient and a checked state.
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    [ContentProperty(nameof(Content))]
    public class SfButton : Button
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfButton), null, propertyChanged: OnContentChanged);
        public static new readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(Thickness), typeof(SfButton), default(Thickness));
        public static readonly BindableProperty BackgroundGradientProperty = BindableProperty.Create(nameof(BackgroundGradient), typeof(SfGradientBrush), typeof(SfButton), null);
        public static readonly BindableProperty PressedBackgroundColorProperty = BindableProperty.Create("PressedBackgroundColor", typeof(Color), typeof(SfButton), Color.Default);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);
        public static readonly BindableProperty IsCheckableProperty = BindableProperty.Create(nameof(IsCheckable), typeof(bool), typeof(SfButton), false);
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(SfButton), false,
            propertyChanged: (b, o, n) => VisualStateManager.GoToState((SfButton)b, (bool)n ? "Checked" : "Unchecked"));

        public SfButton()
        {
            Clicked += (s, e) => { if (IsCheckable) IsChecked = !IsChecked; };
        }

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public new Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public SfGradientBrush BackgroundGradient { get => (SfGradientBrush)GetValue(BackgroundGradientProperty); set => SetValue(BackgroundGradientProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public bool IsCheckable { get => (bool)GetValue(IsCheckableProperty); set => SetValue(IsCheckableProperty, value); }
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        /// <summary>
        /// This stub only parents the view and, through OnBindingContextChanged, passes on the
        /// binding context. A plain Xamarin.Forms Button draws no child views, so the content is
        /// never shown here, unlike the Syncfusion button, which displays it in place of the text.
        /// </summary>
        static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is View view)
            {
                view.Parent = (SfButton)bindable;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null)
            {
                SetInheritedBindingContext(Content, BindingContext);
            }
        }
    }
}
