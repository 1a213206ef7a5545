/*
 * Maps a bool to a theme color; anything that is not true counts as false. With parameter "2",
 * true gives "Red" and false gives "Gray-300"; otherwise, true gives "PrimaryColor". ResourceColor
 * reads application resources only and falls back to the built-in color when the key is missing or
 * does not hold a Color.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isTrue = value is bool flag && flag;
            // Compares the parameter's string form, so both the string "2" and the integer 2
            // select the red scheme.
            if (parameter?.ToString() == "2")
            {
                return isTrue ? ResourceColor("Red", Color.Red) : ResourceColor("Gray-300", Color.LightGray);
            }
            return isTrue ? ResourceColor("PrimaryColor", Color.Accent) : ResourceColor("Gray-300", Color.LightGray);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        static Color ResourceColor(string key, Color fallback)
        {
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var color) && color is Color)
            {
                return (Color)color;
            }
            return fallback;
        }
    }
}
