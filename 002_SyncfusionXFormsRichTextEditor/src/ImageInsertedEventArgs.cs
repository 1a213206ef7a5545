namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// For showing the Image Source as argument
    /// </summary>
    public class ImageInsertedEventArgs
    {
        /// <summary>
        /// Create a constructor to get the ImageSource
        /// </summary>
        /// <param name="imageSourceCollection">ImageSource for getting the selected image as event imagesource</param>
        public ImageInsertedEventArgs(System.Collections.ObjectModel.ObservableCollection<ImageSource> imageSourceCollection)
        {
            // Stored by reference, so handlers that add or remove sources change the same
            // collection the caller passed.
            this.ImageSourceCollection = imageSourceCollection;
        }
        /// <summary>
        /// Get or sets the Image source property for getting the current image selected as event image source
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ImageSource> ImageSourceCollection { get; internal set; }
    }
}
