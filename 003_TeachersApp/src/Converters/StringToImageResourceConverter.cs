/*
 * Loads an embedded image resource by its full manifest id from the assembly that contains this
 * converter. Null or empty ids give null instead of an image.
 */
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class StringToImageResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resourceId = value as string;
            if (string.IsNullOrEmpty(resourceId))
            {
                return null;
            }
            return ImageSource.FromResource(resourceId, typeof(StringToImageResourceConverter).GetTypeInfo().Assembly);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
