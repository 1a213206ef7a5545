/*
 * Each command takes the native editor view first, then any arguments, and returns nothing, so its
 * effect shows only on the native side. Toggles, alignment, indent, undo, redo, focus, range and
 * toolbar commands need only the view. Text values such as headings, font sizes, colours, cursor
 * positions, HTML and hyperlinks travel as strings. Sizes for the default and placeholder fonts
 * and the minimum height are doubles, while RTL and read-only are bools.
 */
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Platform service, resolved through DependencyService, that carries out the editor's commands
    /// on the native view given as the first argument.
    /// </summary>
    public interface IFormatter
    {
        void ToggleBold(object nativeObject);

        void ToggleItalic(object nativeObject);

        void ToggleUnderline(object nativeObject);

        void ToggleSubScript(object nativeObject);

        void ToggleSuperScript(object nativeObject);

        void ToggleBulletList(object nativeObject);

        void ToggleNumberedList(object nativeObject);

        void ClearFormat(object nativeObject);

        void AlignLeft(object nativeObject);

        void AlignCenter(object nativeObject);

        void AlignRight(object nativeObject);

        void AlignFull(object nativeObject);

        void IncreaseIndent(object nativeObject);

        void DecreaseIndent(object nativeObject);

        void Undo(object nativeObject);

        void Redo(object nativeObject);

        void RemoveHyperlink(object nativeObject);

        void Focus(object nativeObject);

        void Unfocus(object nativeObject);

        void PreserveRange(object nativeObject);

        void SelectRange(object nativeObject);

        /// <summary>
        /// It returns void, so no height comes back to the caller through this call.
        /// </summary>
        void GetScrollHeight(object nativeObject);

        void ShowToolbar(object nativeObject);

        void HideToolbar(object nativeObject);

        void SetToolbarPosition(object nativeObject);

        /// <summary>
        /// The heading arrives as a string rather than as a ParagraphFormat value.
        /// </summary>
        void SetParagraphFormat(object nativeObject, string heading);

        void SetFontSize(object nativeObject, string fontSize);

        void SetFontColor(object nativeObject, string color);

        void HighlightColor(object nativeObject, string color);

        void BackgroundColor(object nativeObject, string color);

        void SetDefaultFontColor(object nativeObject, string color);

        void SetPlaceHolderFontColor(object nativeObject, string color);

        void PlaceHolder(object nativeObject, string text);

        void LoadData(object nativeObject, string html);

        void InsertText(object nativeObject, string html);

        void ApplyFont(object nativeObject, string fontName);

        void SetCursorPosition(object nativeObject, string position);

        void InsertHyperlink(object nativeObject, string url, string displayText);

        void EditHyperlink(object nativeObject, string url, string displayText);

        /// <summary>
        /// Font calls pass the font's name together with its data as strings; the default and
        /// placeholder font setters below take the same pair.
        /// </summary>
        void SetFont(object nativeObject, string fontName, string fontData);

        void SetDefaultFont(object nativeObject, string fontName, string fontData);

        void SetPlaceHolderFontFamily(object nativeObject, string fontName, string fontData);

        /// <summary>
        /// Height and width arrive as strings here, unlike the double sizes below; the bool goes in
        /// the base64 parameter.
        /// </summary>
        void InsertImageSource(object nativeObject, string imageData, string height, string width, bool base64);

        void SetDefaultFontSize(object nativeObject, double fontSize);

        void SetPlaceHolderFontSize(object nativeObject, double fontSize);

        void SetMinimumHeight(object nativeObject, double height);

        void EnableRTL(object nativeObject, bool enable);

        void ReadOnly(object nativeObject, bool readOnly);

        /// <summary>
        /// Thickness is the one Forms type among the arguments.
        /// </summary>
        void SetContentPadding(object nativeObject, Thickness padding);
    }
}
