using Xamarin.Forms;

namespace TeachersApp
{
    public class Attendance1PageNew : ContentPage
    {
    }
}
