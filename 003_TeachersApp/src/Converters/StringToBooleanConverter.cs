using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class StringToBooleanConverter : IValueConverter
    {
        static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isFocused = value is bool focused && focused;
            var text = (parameter as Entry)?.Text;
            if (isFocused || string.IsNullOrEmpty(text))
            {
                return false;
            }
            return !EmailPattern.IsMatch(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
