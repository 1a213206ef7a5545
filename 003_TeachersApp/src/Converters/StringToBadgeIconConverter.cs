/*
 * Parses a string into the target enum, ignoring case. A target type that is not an enum gets the
 * value back unchanged. When parsing fails, the result is the member named "None" if one exists,
 * otherwise the enum's zero value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class StringToBadgeIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!targetType.IsEnum)
            {
                return value;
            }
            if (value is string status && Enum.TryParse(targetType, status, true, out var icon))
            {
                return icon;
            }
            return Enum.IsDefined(targetType, "None") ? Enum.Parse(targetType, "None") : Activator.CreateInstance(targetType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
