/*
 * Resolves a DynamicResource to the Color stored under its key in the application resources, not
 * in any page. A plain Color passes through unchanged; anything else, including a key that is
 * missing or does not hold a Color, gives Color.Default.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp.Converters
{
    public class DynamicResourceToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DynamicResource resource
                && Application.Current != null
                && Application.Current.Resources.TryGetValue(resource.Key, out var color)
                && color is Color)
            {
                return color;
            }
            return value is Color ? value : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
