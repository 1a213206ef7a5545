/*
 * Formats a DateTime using the parameter as the format string, or "dd MMM yyyy" when no parameter
 * is given, in the binding's culture. Any other value comes back as its ToString, and null comes
 * back as null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return value?.ToString();
            }
            var format = parameter as string;
            return date.ToString(string.IsNullOrEmpty(format) ? "dd MMM yyyy" : format, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
