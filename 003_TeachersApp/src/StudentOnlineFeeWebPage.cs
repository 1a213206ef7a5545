using Xamarin.Forms;

namespace TeachersApp
{
    public class StudentOnlineFeeWebPage : ContentPage
    {
        public StudentOnlineFeeWebPage(Payment payment)
        {
        }
    }
}
