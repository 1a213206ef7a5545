using Xamarin.Forms;

namespace TeachersApp
{
    public class MarksEntryExamsPage : ContentPage
    {
    }
}
