using System;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// For showing the selected url to the rich text editor
    /// </summary>
    public class HyperlinkSelectedEventArgs:EventArgs
    {
        /// <summary>
        /// Create a constructor to get the Url
        /// </summary>
        /// <param name="link">Url for getting the rich text editor text as event hyperlink</param>
        /// <param name="titletext">text for getting the rich text editor display text as event hyperlink</param>
        public HyperlinkSelectedEventArgs(string link, string titletext)
        {
            // Both values are stored as passed; neither is checked or trimmed, so either may be
            // null or empty.
            this.URL = link;
            this.DisplayText = titletext;

        }
        /// <summary>
        /// Get or sets the URL property for getting the current rich text editor url as event hyperlink
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// Get or sets the text property for getting the current rich text editor display text as event hyperlink
        /// </summary>
        public string DisplayText { get; set; }
    }
}
