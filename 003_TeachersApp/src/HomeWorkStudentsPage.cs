using Xamarin.Forms;

namespace TeachersApp
{
    public class HomeWorkStudentsPage : ContentPage
    {
    }
}
