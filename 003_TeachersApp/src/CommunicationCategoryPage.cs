using Xamarin.Forms;

namespace TeachersApp
{
    public class CommunicationCategoryPage : ContentPage
    {
    }
}
