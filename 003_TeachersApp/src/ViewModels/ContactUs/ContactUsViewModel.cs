/*
 * The contact page model's SendCommand does nothing when run.
 */
using Xamarin.Forms;

namespace TeachersApp.ViewModels.ContactUs
{
    public class ContactUsViewModel : BaseViewModel
    {
        public Command SendCommand { get; } = new Command(() => { });
    }
}
