using Xamarin.Forms;

namespace TeachersApp
{
    public class PhotoViewPage : ContentPage
    {
    }
}
