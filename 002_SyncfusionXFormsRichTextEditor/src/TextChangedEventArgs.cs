using System;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// For showing the event arguments to the rich text editor
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Create a constructor to get the text as parameter
        /// </summary>
        /// <param name="text">Text for getting the rich text editor text as event arguments</param>
        public TextChangedEventArgs(string text)
        {
            // Holds the editor text at the moment the event is raised; stored as given, including
            // null.
            this.Text = text;
        }
        /// <summary>
        /// Get or sets the Text property for getting the current rich text editor text as eventargs
        /// </summary>
        public string Text { get; set; }
    }
}
