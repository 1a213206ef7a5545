using Acr.UserDialogs;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentChangePasswordPage : ContentPage
    {
        public StudentChangePasswordPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Change Password";
        }
        [Obsolete]
        private async void NextButton_Clicked(object sender, EventArgs e)
        {
            // The checks run in order and stop at the first failure, so at most one alert appears
            // per tap.
            if (string.IsNullOrEmpty(OldPwdEntry.Text))
            {
                await DisplayAlert("", "Old Password not entered", "OK");
                return;
            }
            if (string.IsNullOrEmpty(NewPwdEntry.Text))
            {
                await DisplayAlert("", "New Password not entered", "OK");
                return;
            }
            if (string.IsNullOrEmpty(ConfPwdEntry.Text))
            {
                await DisplayAlert("", "Confirm Password not entered", "OK");
                return;
            }
            // This runs only after both entries are known to be non-empty; the comparison is exact
            // and case-sensitive.
            if (ConfPwdEntry.Text != NewPwdEntry.Text)
            {
                await DisplayAlert("", "Confirm Password not matched", "OK");
                return;
            }

            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            string responce = await App.TodoManager.GetStudentPasswordAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, OldPwdEntry.Text, NewPwdEntry.Text);
            UserDialogs.Instance.HideLoading();
            // These two steps remove every double quote, and also any tilde already in the reply,
            // so a reply of "Password changed success" inside quotes is shown without them.
            responce = responce.Replace('"', '~');
            responce = responce.Replace("~", "");
            // This is a case-sensitive substring test; any other reply is shown unchanged as an
            // error.
            if (responce.Contains("success"))
            {
                await DisplayAlert("", responce, "OK");
                var count = this.Navigation.NavigationStack;
                // For a stack of Login, Settings and this page, Settings is removed and
                // HomePageNew is pushed, giving Login, this page, HomePageNew.
                if (count.Count >= 2)
                {
                    this.Navigation.RemovePage(count[1]);
                }
                this.Navigation.PushAsync(new HomePageNew());
            }
            else
                await DisplayAlert("", responce, "OK");
        }

        /// <summary>
        /// The three Completed handlers move focus along the form to the button.
        /// </summary>
        private void OldPwdEntry_Completed(object sender, EventArgs e)
        {
            NewPwdEntry.Focus();
        }

        private void NewPwdEntry_Completed(object sender, EventArgs e)
        {
            ConfPwdEntry.Focus();
        }

        private void ConfPwdEntry_Completed(object sender, EventArgs e)
        {
            NextButton.Focus();
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            this.Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When the safe area is disabled, the spacer keeps its height from the XAML.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
