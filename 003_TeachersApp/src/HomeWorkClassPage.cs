using Xamarin.Forms;

namespace TeachersApp
{
    public class HomeWorkClassPage : ContentPage
    {
    }
}
