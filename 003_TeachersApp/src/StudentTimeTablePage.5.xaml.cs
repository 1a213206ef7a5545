using Syncfusion.SfBusyIndicator.XForms;
using TeachersApp.Helpers;
using TeachersApp.Interfaces;
using TeachersApp.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentTimeTablePage : ContentPage
    {
        private DataTemplate CreateTimeTableGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0)
                };

                object fontFamily;
                // Page resources take precedence over application resources. If neither defines
                // the key, the platform default font stays.
                if ((Resources != null && Resources.TryGetValue("Montserrat-Medium", out fontFamily))
                    || (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("Montserrat-Medium", out fontFamily)))
                {
                    // A resource that isn't a string becomes null here.
                    label.FontFamily = fontFamily as string;
                }

                label.FontSize = 16;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.LineHeight = 1.5;
                label.SetBinding(Label.TextProperty, "Key");
                label.FontAttributes = FontAttributes.Bold;
                // Dynamic rather than a one-time lookup, so headers pick up later changes to the
                // "Gray-700" resource, such as a theme switch.
                label.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return label;
            });
        }
    }
}
