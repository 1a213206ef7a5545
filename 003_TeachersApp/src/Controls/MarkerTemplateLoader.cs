/*
 * Builds a centered 12-point label bound to each item's Label property, colored from the dynamic
 * "Gray-900" resource. The Montserrat-SemiBold font comes from root's resources first, then from
 * the application's. root must be set before LoadDataTemplate is called, because its Resources are
 * read directly.
 */
using TeachersApp.Views.ContactUs;
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class MarkerTemplateLoader
    {
        internal object[] parentValues;
        internal ContactUsPage root;

        internal object LoadDataTemplate()
        {
            var label = new Label
            {
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center
            };
            if (root.Resources.TryGetValue("Montserrat-SemiBold", out var fontFamily) || Application.Current.Resources.TryGetValue("Montserrat-SemiBold", out fontFamily))
            {
                label.FontFamily = (string)fontFamily;
            }
            label.SetBinding(Label.TextProperty, "Label");
            label.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            return label;
        }
    }
}
