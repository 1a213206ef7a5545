/*
 * Home page for visitors who have not signed in, built on Xamarin.Forms. Each button handler does
 * one of three things: it opens an external URL in the device's browser, it shows a "Please Sign
 * In" alert for a feature that needs an account, or it opens a WebPreviewPage. Before opening a
 * WebPreviewPage, the handler writes a section key into the shared static Constants.NoSignInPage,
 * so that field holds the last section chosen. Where the WebPreviewPage goes depends on the
 * platform and on the Android major version reported by App.DisplaySettings.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageNoSignInPage : ContentPage
    {
        /// <summary>
        /// InitializeComponent loads the XAML and attaches the Clicked handlers below. After that,
        /// the page title is taken from Constants.SchoolName.
        /// </summary>
        public HomePageNoSignInPage()
        {
            InitializeComponent();

            Title = Constants.SchoolName;

        }

        private void WebsiteButton_Clicked(object sender, EventArgs e)
        {
            // Device.OpenUri passes the URL to the platform, so the site opens outside the app and
            // this page stays where it is.
            Device.OpenUri(new Uri("http://www.academy.example"));
        }

        private void VideoButton_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.youtube.com/channel/YOUR_CHANNEL_ID"));
        }

        private void BookListButton_Clicked(object sender, EventArgs e)
        {
            // The key is set before either navigation branch runs, so both routes see the same
            // value. On Android the version is checked: for example, "4.4" parses to 4 and takes
            // PushAsync, while "5.0" parses to 5 and takes NavigateTo.
            Constants.NoSignInPage = "BookList";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                // Only the major part before the first dot is parsed, so "5.1" gives 5. An
                // empty string or a non-numeric major part makes Convert.ToInt32 throw.
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void SyllabusButton_Clicked(object sender, EventArgs e)
        {
            // Uses the same routing as the book list handler; only the stored section key differs.
            Constants.NoSignInPage = "Syllabus";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void NewsButton_Clicked(object sender, EventArgs e)
        {
            // Stores the news section key, then routes the same way as the other preview sections.
            Constants.NoSignInPage = "NewsEvents";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void FeedBackButton_Clicked(object sender, EventArgs e)
        {
            // Stores the feedback key, then routes the same way as the other preview sections.
            Constants.NoSignInPage = "FeedBack";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());

            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void AttendanceButton_Clicked(object sender, EventArgs e)
        {
            // DisplayAlert is called without await and with an empty title. The feature behind
            // this button is not opened for users who are not signed in.
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void MessagesButton_Clicked(object sender, EventArgs e)
        {
            // Gives the same sign-in prompt as the attendance button and opens nothing.
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void OnlineButton_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void CurrentAffButton_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void TimeTableButton_Clicked(object sender, EventArgs e)
        {
            // Gives the same sign-in prompt as the other account-only buttons and opens nothing.
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void ScheduleButton_Clicked(object sender, EventArgs e)
        {
            DisplayAlert("", "Please Sign In", "OK");
        }

        private void GalleryButton_Clicked(object sender, EventArgs e)
        {
            // Stores the gallery key before routing, which overwrites whatever section was chosen
            // earlier.
            Constants.NoSignInPage = "Gallery";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void BlogButton_Clicked(object sender, EventArgs e)
        {
            // Stores the blog key and routes the same way as the other preview sections.
            Constants.NoSignInPage = "Blog";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

        private void DailyNewsButton_Clicked(object sender, EventArgs e)
        {
            // Stores the daily news key and then follows the same routing as the other preview
            // sections.
            Constants.NoSignInPage = "DailyNews";
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                    ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
                else
                    Navigation.PushAsync(new WebPreviewPage());
            }
            else
                ((eMasterNoSignInPage)Application.Current.MainPage).NavigateTo(new WebPreviewPage());
        }

    }
}
