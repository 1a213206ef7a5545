/*
 * Toolbar items, each a single bit, so a set of items is combined with |, for example Bold |
 * Italic = 1 + 2 = 3.
 */
using System;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Items shown on the toolbar of a <see cref="SfRichTextEditor"/>.
    /// </summary>
    [Flags]
    public enum ToolbarOptions
    {
        Bold = 1,
        Italic = 1 << 1,
        Underline = 1 << 2,
        FontColor = 1 << 3,
        HighlightColor = 1 << 4,
        FontSize = 1 << 5,
        Font = 1 << 6,
        SubScript = 1 << 7,
        SuperScript = 1 << 8,
        ParagraphFormat = 1 << 9,
        BulletList = 1 << 10,
        NumberList = 1 << 11,
        Alignment = 1 << 12,
        IncreaseIndent = 1 << 13,
        DecreaseIndent = 1 << 14,
        InsertImage = 1 << 15,
        Hyperlink = 1 << 16,
        ClearFormat = 1 << 17,
        Undo = 1 << 18,
        Redo = 1 << 19,
        /// <summary>
        /// (1 &lt;&lt; 20) - 1 = 1048575 sets bits 0 to 19, exactly the twenty items above.
        /// </summary>
        All = (1 << 20) - 1,
    }
}
