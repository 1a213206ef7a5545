/*
 * Negates in both directions; null or any non-bool counts as false and so becomes true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }
    }
}
