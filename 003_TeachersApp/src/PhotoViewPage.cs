using Xamarin.Forms;

namespace TeachersApp
{
    public class PhotoViewPage : ContentPage
    {
        Image PhotoImage;

        public PhotoViewPage()
        {
            // The callers name the image in Constants.PreviewImage before the page is built.
            Title = "Photo";
            PhotoImage = new Image { Source = Constants.PreviewImage, Aspect = Aspect.AspectFit };
            Content = PhotoImage;
        }
    }
}
