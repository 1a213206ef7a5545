using Xamarin.Forms;

namespace TeachersApp
{
    public class HomePage : ContentPage
    {
    }
}
