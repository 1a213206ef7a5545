using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Entry of the hyperlink popup, tied to the editor it edits.
    /// </summary>
    internal class CustomEntry : Entry
    {
        internal SfRichTextEditor RichTextEditor { get; set; }
    }
}
