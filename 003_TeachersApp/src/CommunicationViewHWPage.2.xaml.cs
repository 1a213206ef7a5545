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

            // On iOS the safe-area row is 20 high, since a grid row cannot be negative; other
            // platforms keep 0, overriding the XAML value.
            iOSSafeArea.Height = DeviceInfo.Platform == DevicePlatform.iOS ? 20 : 0;
        }
    }
}
