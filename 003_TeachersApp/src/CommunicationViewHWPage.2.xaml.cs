using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.Services.Dispatcher;
using TeachersApp.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationViewHWPage : ContentPage
    {

        bool isUpdated = false;
        public CommunicationViewHWPage()
        {
            InitializeComponent();

            // On iOS the safe-area row starts at -20 high, pulling the gradient header up; other
            // platforms keep 0, overriding the XAML value.
            iOSSafeArea.Height = DeviceInfo.Platform == DevicePlatform.iOS ? -20 : 0;
        }
    }
}
