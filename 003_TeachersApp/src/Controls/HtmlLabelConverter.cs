/*
 * Turns an HTML fragment into a FormattedString for labels. Anchor tags and bare http or https
 * addresses become underlined, tappable spans, and the text between them becomes plain spans.
 * Convert walks the regex matches left to right and keeps a position, so each gap before a match,
 * and the tail after the last one, passes through AddText and PlainText, which strip tags and
 * decode entities.
 */
using System;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class HtmlLabelConverter : IValueConverter
    {
        /// <summary>
        /// The first branch captures a quoted href (group 1) and the anchor's inner HTML (group 2).
        /// The second branch captures a bare URL (group 3), which ends at whitespace or '&lt;'.
        /// Singleline lets the inner text span line breaks.
        /// </summary>
        static readonly Regex LinkPattern = new Regex(@"<a\s[^>]*href\s*=\s*[""']([^""']+)[""'][^>]*>(.*?)</a>|(https?://[^\s<]+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatted = new FormattedString();
            var html = value as string;
            // Null or empty input gives an empty FormattedString, not null.
            if (string.IsNullOrEmpty(html))
            {
                return formatted;
            }
            var position = 0;
            foreach (Match match in LinkPattern.Matches(html))
            {
                AddText(formatted, html.Substring(position, match.Index - position));
                // For "see <a href='x'>here</a>", group 1 is x and the span text is "here". For a
                // bare https address, group 3 serves as both the link and its text.
                var url = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[3].Value;
                var text = match.Groups[1].Success ? PlainText(match.Groups[2].Value) : url;
                formatted.Spans.Add(CreateLinkSpan(text, WebUtility.HtmlDecode(url)));
                position = match.Index + match.Length;
            }
            AddText(formatted, html.Substring(position));
            return formatted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        static void AddText(FormattedString formatted, string html)
        {
            var text = PlainText(html);
            if (text.Length > 0)
            {
                formatted.Spans.Add(new Span { Text = text });
            }
        }

        static string PlainText(string html)
        {
            // Line breaks and paragraph ends become newlines before all other tags are removed,
            // then entities such as &amp; are decoded.
            var text = Regex.Replace(html, @"<br\s*/?>|</p>", Environment.NewLine, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", "");
            return WebUtility.HtmlDecode(text);
        }

        static Span CreateLinkSpan(string text, string url)
        {
            var span = new Span
            {
                Text = text,
                TextDecorations = TextDecorations.Underline
            };
            // The link color follows the HyperLink resource dynamically, so a theme change
            // recolors existing links.
            span.SetDynamicResource(Span.TextColorProperty, "HyperLink");
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Device.OpenUri(new Uri(url));
            span.GestureRecognizers.Add(tap);
            return span;
        }
    }
}
