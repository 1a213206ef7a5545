using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Alignment button datasource for showing the icon text for the alignment option
    /// </summary>
    internal class AlignmentButtonDataSource
    {
        /// <summary>
        /// Gets or sets the text for list of items
        /// </summary>
        public string IconText
        {
            // Used as the glyph drawn in the alignment list, so it must hold a character the icon
            // font maps.
            get;
            set;

        }
        /// <summary>
        /// Gets or sets the text for the content
        /// </summary>
        public string Text
        {
            // Caption shown beside the glyph; kept separate from IconText.
            get;
            set;
        }
    }
}
