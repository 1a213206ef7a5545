using TeachersApp.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentApplyLeavePage : ContentPage
    {
        public StudentApplyLeavePage()
        {
            InitializeComponent();
            TitleLabel.Text = "Apply Leave";
            this.Title = Constants.SchoolName;

            // Both pickers start at today's date with no time part.
            FromDatePicker.Date = DateTime.Now.Date;

            ToDatePicker.Date = DateTime.Now.Date;

            ParentEntry.Text = Constants.UserInfo.FatherName;

            MobileEntry.Text = Constants.UserInfo.MobileNo;

            // This exact string acts as the placeholder, so the focus handlers and the submit
            // check all compare against it.
            DescriptionEntry.Text = "Type Reason...";

            DescriptionEntry.TextColor = Color.Black;


        }


        void OnViewButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new StudentLeavesPage());
        }


        [Obsolete]
        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure; only an exact empty string
            // blocks, so whitespace-only text passes.
            if (ParentEntry.Text == "")
            {
                await DisplayAlert("", "Apply By not entered", "OK");
                return;
            }

            if (MobileEntry.Text == "")
            {
                await DisplayAlert("", "Mobile Number not entered", "OK");
                return;
            }
            // Connectivity is checked after field validation and before any request object is
            // built.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            var item = new apply_leave();
            item.SchoolId = Constants.UserInfo.SchoolId;
            item.student_id = Constants.UserInfo.StudentId;
            item.leaveFromDate = FromDatePicker.Date;
            item.leaveToDate = ToDatePicker.Date;

            item.description = DescriptionEntry.Text;
            // A null box or the untouched placeholder is sent as an empty reason.
            if (item.description == null || item.description == "Type Reason...")
            {
                item.description = "";
            }
            item.parentName = ParentEntry.Text;
            item.mobileNo = MobileEntry.Text;


            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // The returned object replaces the request, and its result field decides the outcome.
            item = await App.TodoManager.SaveApplyLeaveAsync(item);
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            // Only the exact string "success" counts as success; any other value is shown to the
            // user as the message.
            if (item.result != "success")
            {
                // UWP uses the Acr alert instead of DisplayAlert.
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert(item.result, "", "Ok");
                }
                else
                {
                    await DisplayAlert("", item.result, "OK");
                }
                return;

            }
            else
            {
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Leave information successfully sent.", "", "Ok");
                }
                else
                {
                    await DisplayAlert("", "Leave information successfully sent.", "OK");
                }
                var stack = Navigation.NavigationStack;

                // Example: with a stack of three pages, the page at index 1 is removed and
                // HomePageNew is pushed on top.
                if (stack.Count >= 2)
                {
                    var firstPage = stack[1];
                    Navigation.RemovePage(firstPage);
                }
                Navigation.PushAsync(new HomePageNew());
                return;
            }

        }

        void DescriptionEntry_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // The box is cleared only when it still holds the placeholder, so typed text is kept.
            if (DescriptionEntry.Text.Equals("Type Reason..."))
            {
                DescriptionEntry.Text="";
                DescriptionEntry.TextColor = Color.Black;
            }
        }

        void DescriptionEntry_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // An empty box gets the placeholder back, shown in gray.
            if (DescriptionEntry.Text.Equals(""))
            {
                DescriptionEntry.Text = "Type Reason...";
                DescriptionEntry.TextColor = Color.Gray;
            }
        }
        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }


        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            // When the safe area is enabled, the spacer's height is set from the app settings.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
