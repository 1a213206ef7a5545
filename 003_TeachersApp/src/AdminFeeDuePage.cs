using Xamarin.Forms;

namespace TeachersApp
{
    public class AdminFeeDuePage : ContentPage
    {
    }
}
