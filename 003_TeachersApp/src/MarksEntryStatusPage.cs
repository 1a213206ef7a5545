using Xamarin.Forms;

namespace TeachersApp
{
    public class MarksEntryStatusPage : ContentPage
    {
    }
}
