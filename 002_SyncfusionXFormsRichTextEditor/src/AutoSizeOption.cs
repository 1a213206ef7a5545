namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Whether a <see cref="SfRichTextEditor"/> grows with its content.
    /// </summary>
    public enum AutoSizeOption
    {
        Disabled,
        TextChanges,
    }
}
