/*
 * Fills a header view with the current user's photo and student name, read once when the view is
 * built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderViewPage : ContentView
    {
        public HeaderViewPage()
        {
                        // Runs first because it creates the StudentPhoto and StudentLabel elements
                        // set below.
                        InitializeComponent();
            StudentPhoto.Source = Constants.UserInfo.PhotoPath;
            StudentLabel.Text = Constants.UserInfo.StudentName;
        }

    }
}
