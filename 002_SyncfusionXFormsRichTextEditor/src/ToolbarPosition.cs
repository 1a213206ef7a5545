namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Side of a <see cref="SfRichTextEditor"/> that shows the toolbar.
    /// </summary>
    public enum ToolbarPosition
    {
        Top,
        Bottom,
    }
}
