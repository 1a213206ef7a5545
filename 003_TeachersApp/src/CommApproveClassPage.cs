using Xamarin.Forms;

namespace TeachersApp
{
    public class CommApproveClassPage : ContentPage
    {
    }
}
