/*
 * Treats the value as either a resource key or an image location. A string resource found from the
 * parameter element upward is taken as a glyph. For ImageSource targets, a glyph becomes a
 * FontImageSource using the "FontIcons" font; otherwise, an absolute URI loads from the web and
 * any other text is used as a file name. For other targets, the result is the glyph or the
 * original text.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    public class StringToGlyphConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var isGlyph = ResourceLookup.TryFind(parameter, text, out var glyph) && glyph is string;
            if (typeof(ImageSource).IsAssignableFrom(targetType))
            {
                if (isGlyph)
                {
                    ResourceLookup.TryFind(parameter, "FontIcons", out var fontFamily);
                    return new FontImageSource { Glyph = (string)glyph, FontFamily = fontFamily as string };
                }
                // Text such as "photo.png" is not absolute, so it falls to FromFile.
                return Uri.TryCreate(text, UriKind.Absolute, out var uri) ? ImageSource.FromUri(uri) : ImageSource.FromFile(text);
            }
            return isGlyph ? glyph : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
