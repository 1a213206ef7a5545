using Xamarin.Forms;

namespace TeachersApp
{
    public class belvoMextionContactBookPage : ContentPage
    {
    }
}
