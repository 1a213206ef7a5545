namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// How an inserted image is kept in the document.
    /// </summary>
    public enum ImageSaveOption
    {
        Base64,
        Blob,
    }
}
