using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Admission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlumniPage : ContentPage
    {
        public AlumniPage()
        {
            // Builds the XAML tree and its ContactUsViewModel; named controls are null before
            // this.
            InitializeComponent();
        }
    }
}
