namespace Syncfusion.XForms.RichTextEditor
{
    using System.IO;

    /// <summary>
    /// Specifies the properties to download image to browser.
    /// </summary>
    public class ImageSource
    {
        /// <summary>
        /// Gets or sets the SaveOption to pick/take image.
        /// </summary>
        public ImageSaveOption SaveOption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Stream of data need to displayed in SfRichTextEditor.
        /// </summary>
        public Stream ImageStream
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the image width in pixels.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Gets or sets the image height in pixels.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Width and height start at -1 until they are set; no range check is made, so any integer
        /// is kept as given.
        /// </summary>
        private int width = -1;
        private int height = -1;
    }
}
