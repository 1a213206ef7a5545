using Xamarin.Forms;

namespace TeachersApp
{
    public class AdminFeeCollectedPage : ContentPage
    {
    }
}
