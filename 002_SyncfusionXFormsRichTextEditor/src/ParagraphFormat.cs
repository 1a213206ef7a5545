namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Block formats offered by the toolbar, in the order they are listed.
    /// </summary>
    public enum ParagraphFormat
    {
        Heading1,
        Heading2,
        Heading3,
        Heading4,
        Code,
        Quotation,
        Paragraph,
    }
}
