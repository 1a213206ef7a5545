using System;

using Xamarin.Forms;

namespace TeachersApp
{
    public partial class LeaveApprovePage2 : ContentPage
    {
        public LeaveApprovePage2 ()
        {
			InitializeComponent();

            TitleLabel.Text = "Leave Details";

            // attach tap gesture listeners.
            TapGestureRecognizer nextTapGesture = new TapGestureRecognizer();
            nextTapGesture.Tapped += (sender, e) =>
            {
                OnNextButtonClicked();
            };

            NextButton.GestureRecognizers.Add(nextTapGesture);

            TapGestureRecognizer backTapGesture = new TapGestureRecognizer();
            backTapGesture.Tapped += (sender, e) =>
            {
                OnViewButtonClicked();
            };

            BackButton.GestureRecognizers.Add(backTapGesture);

            // The fields are filled only when a request was stored beforehand; otherwise they keep
            // their XAML defaults.
            if (Constants.LeaveRequest != null)
            {
                FromDatePicker.Text = Constants.LeaveRequest.FromDate;
                ToDatePicker.Text = Constants.LeaveRequest.ToDate;
                DescriptionEntry.Text = Constants.LeaveRequest.Description;

                ParentEntry.Text = Constants.LeaveRequest.ParentName;
                StudentEntry.Text = Constants.LeaveRequest.StudentName;
                CourseEntry.Text = Constants.LeaveRequest.Course;

                MobileEntry.Text = Constants.LeaveRequest.Mobile;
            }
        }

        async void OnViewButtonClicked()
        {
             await Navigation.PopModalAsync();
        }

        async void OnNextButtonClicked()
        {
            // The server flag is "Y" when the switch is on and "N" otherwise.
            string approve = "N";
            if (ApproveSwitch.IsToggled)
            {
                approve = "Y";
            }

            string reason = RequestReasonEntry.Text;

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading");

            // Constants.UserInfo and Constants.LeaveRequest must be set here, and the loading
            // indicator stays up until the call returns.
            string result = await App.TodoManager.LeaveApproveAsync(Constants.UserInfo.SchoolId, Constants.LeaveRequest.StudentId, Constants.LeaveRequest.LeaveId, reason, approve);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            // Success is found by a substring match on the returned text; any other reply is shown
            // to the user as it is, and the page stays open.
            if (result.Contains("success"))
            {
                // The request is cleared before closing, so the shared value no longer refers to
                // the handled leave.
                Constants.LeaveRequest = null;

                await DisplayAlert("", "Leave status saved.", "OK");
                await Navigation.PopModalAsync();
            }
            else
            {
                await DisplayAlert("", result, "OK");
            }
        }

        private void RequestReasonEntry_Focused(object sender, FocusEventArgs e)
        {
             // The text is cleared only on an exact match with the placeholder, so typed input is
             // kept.
             if (RequestReasonEntry.Text.Equals("Type reason..."))
            {
                RequestReasonEntry.Text = "";
                RequestReasonEntry.TextColor = Color.Black;
            }
        }

        private void RequestReasonEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // The gray placeholder comes back when the entry is left empty.
            if (RequestReasonEntry.Text.Equals(""))
            {
                RequestReasonEntry.Text = "Type reason...";
                RequestReasonEntry.TextColor = Color.Gray;
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
              // This pops the navigation stack, while the back tap pops the modal stack.
              Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            // The spacer takes its height from the app settings only when the safe area is
            // enabled.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }
    }
}
