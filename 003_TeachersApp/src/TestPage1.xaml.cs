/*
 * Shows a black-masked loading overlay while the page labels itself with the school name and
 * connects its menu button and list to the drawer. One second later it calls App.WaitPage once and
 * hides the overlay; the button handler also calls App.WaitPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestPage1 : ContentPage
	{
		public TestPage1 ()
		{
			// Must run first, since the named XAML controls used below are created here.
			InitializeComponent ();

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            TitleLabel.Text = Constants.SchoolName;
            Title = Constants.SchoolName;
            sideMenuButton.NavigationDrawer = navigationDrawer;
            menuListview.NavigationDrawer = navigationDrawer;

            // The callback returns false, so it fires only once.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                App.WaitPage();

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                return false; // True = Repeat again, False = Stop the timer
            });
        }
        void Button1_Clicked(object sender, EventArgs e)
        {
            App.WaitPage();
        }
    }
}
