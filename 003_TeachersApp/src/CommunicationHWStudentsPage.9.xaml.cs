using Xamarin.Forms;

namespace TeachersApp
{
    public partial class CommunicationHWStudentsPage : ContentPage
    {
    }
}
