using System;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// For showing the event arguments to the rich text editor
    /// </summary>
    public class FormatChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Create a constructor to get the text as parameter
        /// </summary>
        /// <param name="formats">format for getting the rich text editor text as event arguments</param>
        public FormatChangedEventArgs(SfToolbarStatus formats)
        {
            // The status object is stored by reference, not copied, so later changes to it are
            // visible through this argument.
            this.Formats = formats;
        }
        /// <summary>
        /// Get or sets the format property for getting the current rich text editor text as eventargs
        /// </summary>
        public SfToolbarStatus Formats { get; set; }
    }
}
