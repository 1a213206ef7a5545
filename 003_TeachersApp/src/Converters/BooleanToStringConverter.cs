/*
 * Chooses between two texts from a comma-separated parameter; "Yes,No" gives "Yes" for true and
 * "No" for false. A missing parameter, or one that does not split into exactly two parts, returns
 * "True" or "False".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class BooleanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isTrue = value is bool flag && flag;
            var texts = parameter?.ToString().Split(',');
            if (texts != null && texts.Length == 2)
            {
                return isTrue ? texts[0] : texts[1];
            }
            return isTrue.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
