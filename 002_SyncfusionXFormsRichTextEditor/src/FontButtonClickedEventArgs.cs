using System.Collections.Generic;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// For showing the event arguments when Font button Clicked event is triggered.
    /// </summary>
    public class FontButtonClickedEventArgs
    {
        /// <summary>
        /// May stay null until read; the getter creates it on demand.
        /// </summary>
        private Dictionary<string, System.IO.Stream> fontStreamCollection;

        /// <summary>
        /// Create a constructor to get the FontButtonClicked eventargs
        /// </summary>
        /// <param name="fontStreamCollection">Dictionary of Font name and FontStream for getting the FontStream collection while FontButtonClicked event is triggered.</param>
        public FontButtonClickedEventArgs(Dictionary<string, System.IO.Stream> fontStreamCollection)
        {
            this.FontStreamCollection = fontStreamCollection;
        }
        /// <summary>
        /// FontStreamCollection property gets the FontStreamCollection when FontButtonClicked event is triggered
        ///</summary>
        public Dictionary<string, System.IO.Stream> FontStreamCollection
        {
            get
            {
                // Lazy creation means handlers can add fonts without a null check even when the
                // constructor got null.
                if (fontStreamCollection == null)
                {
                    fontStreamCollection = new Dictionary<string, System.IO.Stream>();
                }
                // The same instance is returned on every read, so entries added by a handler are
                // seen by whoever raised the event.
                return fontStreamCollection;
            }

            internal set
            {
                fontStreamCollection = value;
            }
        }
    }
}
