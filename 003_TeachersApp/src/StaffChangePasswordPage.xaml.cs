using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffChangePasswordPage : ContentPage
    {
        public StaffChangePasswordPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Change Password";
            StudentLabel.Text = Constants.UserInfo.StudentName;
        }

        [System.Obsolete]
        async void NextButton_Clicked(object sender, System.EventArgs e)
        {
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

            if (ConfPwdEntry.Text != NewPwdEntry.Text)
            {
                await DisplayAlert("", "Confirm Password not matched", "OK");
                return;
            }

            // The connection check comes after all field checks, so the user sees form errors even
            // when offline.
            if (CrossConnectivity.Current.IsConnected == false)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            // A black-masked loading overlay is shown while the request runs and is hidden before
            // the reply is processed.
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            var result = await App.TodoManager.GetStudentPasswordAsync(Constants.UserInfo.SchoolId, (-Constants.UserInfo.StudentId), 
                Constants.UserInfo.CampusId, OldPwdEntry.Text, NewPwdEntry.Text);
            UserDialogs.Instance.HideLoading();
            result = result.Replace('"', '~');
            result = result.Replace("~", "");
            // The reply is shown to the user either way, stripped of its quotes, whether or not it
            // signals success.
            if (result.Contains("success"))
            {
                await DisplayAlert("", result, "OK");
                // The new page is pushed on top of this one, so this form stays on the navigation
                // stack beneath it.
                Navigation.PushAsync(new HomePageNew());

            }
            else
            {
                await DisplayAlert("", result, "OK");
            }
        }

        /// <summary>
        /// Each entry's Completed handler moves focus one field on, ending at the submit button.
        /// </summary>
        private void OldPwdEntry_Completed(object sender, System.EventArgs e)
        {
            NewPwdEntry.Focus();
        }

        private void NewPwdEntry_Completed(object sender, System.EventArgs e)
        {
            ConfPwdEntry.Focus();
        }

        private void ConfPwdEntry_Completed(object sender, System.EventArgs e)
        {
            NextButton.Focus();
        }

        private void BackButtonPressed(object sender, System.EventArgs e)
        {
            // PopAsync is called with animation enabled and is not awaited.
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// The iOS spacer's height is copied from AppSettings whenever the page size changes and
        /// the safe-area setting is on.
        /// </summary>
        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }

        }
    }
}
