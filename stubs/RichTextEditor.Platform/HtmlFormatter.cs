// Stand-in for the editor's webview platform side: carries out the editor's commands on the native HTML document.
using System;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;

namespace RichTextEditor.Platform
{
    internal class HtmlFormatter : IFormatter
    {
        /// <summary>
        /// Each format command here only flips the document's flags and reports them to the
        /// toolbar, leaving the HTML as it was, unlike the Syncfusion editor, which formats the
        /// selected text itself.
        /// </summary>
        static void Format(object nativeObject, Action<HtmlDocument> change)
        {
            var document = (HtmlDocument)nativeObject;
            if (!document.IsReadOnly)
            {
                change(document);
                document.ReportFormat();
            }
        }

        static string Rgb(string hex)
        {
            var color = Color.FromHex(hex);
            return $"rgb({(int)Math.Round(color.R * 255)}, {(int)Math.Round(color.G * 255)}, {(int)Math.Round(color.B * 255)})";
        }

        public void ToggleBold(object n) => Format(n, d => d.Bold = !d.Bold);

        public void ToggleItalic(object n) => Format(n, d => d.Italic = !d.Italic);

        public void ToggleUnderline(object n) => Format(n, d => d.Underline = !d.Underline);

        public void ToggleSubScript(object n) => Format(n, d => { d.SubScript = !d.SubScript; d.SuperScript &= !d.SubScript; });

        public void ToggleSuperScript(object n) => Format(n, d => { d.SuperScript = !d.SuperScript; d.SubScript &= !d.SuperScript; });

        public void ToggleBulletList(object n) => Format(n, d => { d.UnorderedList = !d.UnorderedList; d.OrderedList &= !d.UnorderedList; });

        public void ToggleNumberedList(object n) => Format(n, d => { d.OrderedList = !d.OrderedList; d.UnorderedList &= !d.OrderedList; });

        public void ClearFormat(object n) => Format(n, d =>
        {
            d.Bold = d.Italic = d.Underline = d.SubScript = d.SuperScript = false;
            d.FontColor = d.BackColor = d.FontSize = null;
        });

        public void AlignLeft(object n) => Format(n, d => d.Alignment = "justifyleft");

        public void AlignCenter(object n) => Format(n, d => d.Alignment = "justifycenter");

        public void AlignRight(object n) => Format(n, d => d.Alignment = "justifyright");

        public void AlignFull(object n) => Format(n, d => d.Alignment = "justifyfull");

        public void SetParagraphFormat(object n, string heading) => Format(n, d => d.Format = heading);

        public void SetFontSize(object n, string fontSize) => Format(n, d => d.FontSize = fontSize);

        public void SetFontColor(object n, string color) => Format(n, d => d.FontColor = Rgb(color));

        public void HighlightColor(object n, string color) => Format(n, d => d.BackColor = Rgb(color));

        public void LoadData(object n, string html) => ((HtmlDocument)n).Load(html);

        public void InsertText(object n, string html) => ((HtmlDocument)n).InsertAtCaret(html);

        public void InsertHyperlink(object n, string url, string displayText)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                var text = string.IsNullOrEmpty(displayText) ? url : displayText;
                ((HtmlDocument)n).InsertAtCaret(HtmlDocument.Link(url, text), url, text);
            }
        }

        public void EditHyperlink(object n, string url, string displayText)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                var text = string.IsNullOrEmpty(displayText) ? url : displayText;
                ((HtmlDocument)n).ReplaceSelectedLink(HtmlDocument.Link(url, text), url, text);
            }
        }

        public void RemoveHyperlink(object n)
        {
            var document = (HtmlDocument)n;
            document.ReplaceSelectedLink(System.Net.WebUtility.HtmlEncode(document.LinkText), null, null);
        }

        public void InsertImageSource(object n, string imageData, string height, string width, bool base64)
        {
            var size = (width.Length > 0 ? " width=\"" + width + "\"" : string.Empty) + (height.Length > 0 ? " height=\"" + height + "\"" : string.Empty);
            ((HtmlDocument)n).InsertAtCaret("<img src=\"" + imageData + "\"" + size + ">");
        }

        public void Undo(object n) => ((HtmlDocument)n).Step(true);

        public void Redo(object n) => ((HtmlDocument)n).Step(false);

        public void ReadOnly(object n, bool readOnly) => ((HtmlDocument)n).IsReadOnly = readOnly;

        // What follows changes only how the page is drawn, scrolled or focused; nothing is drawn here.
        public void IncreaseIndent(object n) { }

        public void DecreaseIndent(object n) { }

        public void Focus(object n) { }

        public void Unfocus(object n) { }

        public void PreserveRange(object n) { }

        public void SelectRange(object n) { }

        public void GetScrollHeight(object n) { }

        public void ShowToolbar(object n) { }

        public void HideToolbar(object n) { }

        public void SetToolbarPosition(object n) { }

        public void BackgroundColor(object n, string color) { }

        public void SetDefaultFontColor(object n, string color) { }

        public void SetPlaceHolderFontColor(object n, string color) { }

        public void PlaceHolder(object n, string text) { }

        public void ApplyFont(object n, string fontName) { }

        public void SetCursorPosition(object n, string position) { }

        public void SetFont(object n, string fontName, string fontData) { }

        public void SetDefaultFont(object n, string fontName, string fontData) { }

        public void SetPlaceHolderFontFamily(object n, string fontName, string fontData) { }

        public void SetDefaultFontSize(object n, double fontSize) { }

        public void SetPlaceHolderFontSize(object n, double fontSize) { }

        public void SetMinimumHeight(object n, double height) { }

        public void EnableRTL(object n, bool enable) { }

        public void SetContentPadding(object n, Thickness padding) { }
    }
}
