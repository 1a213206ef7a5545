/*
 * Attached properties that mirror layout values for right-to-left flow. Margin swaps left and
 * right, so (8,0,16,0) becomes (16,0,8,0). CornerRadius treats a Thickness as four corners and
 * maps (a,b,c,d) to (b,a,d,c); for example, (1,2,3,4) becomes (2,1,4,3). Device.FlowDirection is
 * read only when a value changes, so a later switch in direction does not update values already
 * set.
 */
using Syncfusion.XForms.Cards;
using Xamarin.Forms;

namespace TeachersApp.Helpers
{
    public static class RTLHelper
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(RTLHelper), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // On anything that is not a View, the value is stored but has no effect.
                if (bindable is View view)
                {
                    view.Margin = ForFlowDirection((Thickness)newValue);
                }
            });

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.CreateAttached("CornerRadius", typeof(Thickness), typeof(RTLHelper), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Only an SfCardView receives the corner radius; other elements ignore it.
                if (bindable is SfCardView card)
                {
                    card.CornerRadius = CornersForFlowDirection((Thickness)newValue);
                }
            });

        public static Thickness GetMargin(BindableObject bindable) => (Thickness)bindable.GetValue(MarginProperty);

        public static void SetMargin(BindableObject bindable, Thickness value) => bindable.SetValue(MarginProperty, value);

        public static Thickness GetCornerRadius(BindableObject bindable) => (Thickness)bindable.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject bindable, Thickness value) => bindable.SetValue(CornerRadiusProperty, value);

        static Thickness ForFlowDirection(Thickness value)
        {
            if (Device.FlowDirection == FlowDirection.RightToLeft)
            {
                return new Thickness(value.Right, value.Top, value.Left, value.Bottom);
            }
            return value;
        }

        static Thickness CornersForFlowDirection(Thickness value)
        {
            if (Device.FlowDirection == FlowDirection.RightToLeft)
            {
                return new Thickness(value.Top, value.Left, value.Bottom, value.Right);
            }
            return value;
        }
    }
}
