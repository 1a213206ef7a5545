using Xamarin.Forms;

namespace TeachersApp
{
    public partial class LiveClassSchedulePage : ContentPage
    {
        private DataTemplate CreateScheduleGroupHeaderTemplate()
        {
            // This factory runs for each header created.
            return new DataTemplate(() =>
            {
                var headerLabel = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    FontFamily = (string)FindScheduleResource("Montserrat-Medium"),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineHeight = 1.5
                };
                headerLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)FindScheduleResource("DateTimeToStringConverter")));
                // Bound dynamically, so the text colour follows later changes to "Gray-700"; the
                // font and converter are read once per label.
                headerLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return headerLabel;
            });
        }

        /// <summary>
        /// Page resources take precedence over application resources. Returns null when neither has
        /// the key, so callers get no font or converter rather than an exception.
        /// </summary>
        private object FindScheduleResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
