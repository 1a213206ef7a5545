/*
 * For the exact, case-sensitive value "Text", returns the Message of the ChatDetail in the
 * parameter's BindingContext, or null if there is none. Any other value is returned unchanged.
 */
using System;
using System.Globalization;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class StringToMessageTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var messageType = value as string;
            if (messageType == "Text")
            {
                return ((parameter as BindableObject)?.BindingContext as ChatDetail)?.Message;
            }
            return messageType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
