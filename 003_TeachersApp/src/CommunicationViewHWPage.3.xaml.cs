/*
 * Builds a content page whose layout comes from its XAML, plus a factory for list group headers
 * that look up a font and a converter through a page-first, then application-wide resource search.
 */
using FFImageLoading.Forms;
using ImageCircle.Forms.Plugin.Abstractions;
using System.Net.Http;
using System.Net.Http.Headers;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Net.WebRequestMethods;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewHWPage : ContentPage
    {
        public CommunicationViewHWPage()
        {
            InitializeComponent();
        }

        // Group header showing the date of the grouped homework entries.
        private DataTemplate CreateDateGroupHeaderTemplate()
        {
            // The delegate runs once per header the list creates, so each group gets its own
            // Label.
            return new DataTemplate(() =>
            {
                var headerLabel = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    FontFamily = GetResource("Montserrat-Medium") as string,
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineHeight = 1.5
                };
                // Displays the group's Key through the converter; if that resource is missing, the
                // converter is null and the Key shows unformatted.
                headerLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: GetResource("DateTimeToStringConverter") as IValueConverter));
                // A dynamic resource lets the text colour follow later changes to "Gray-700".
                headerLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return headerLabel;
            });
        }

        /// <summary>
        /// Page resources win over application ones; null means the key was found in neither.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
