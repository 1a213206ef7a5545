using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace TeachersApp.Views.Admission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InviteFriendPage : ContentPage
    {
        /// <summary>
        /// Half of the page width, set only in the landscape desktop/tablet layout; it keeps its
        /// last value between size passes.
        /// </summary>
        double frameWidth;
        public InviteFriendPage()
        {
            InitializeComponent();
            // The banner path is App.BaseDSImageUrl with "invite.png" appended.
            BannerImage.Source = App.BaseDSImageUrl + "invite.png";
        }

        /// <summary>
        /// Runs on every size allocation, including rotation. For example, a tablet at 1024 by 768
        /// is landscape, so the frame requests 512 wide beside the rest of the stack. A landscape
        /// phone or any portrait size goes to DefaultStyle instead.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > height)
            {
                if (Device.Idiom == TargetIdiom.Desktop || Device.Idiom == TargetIdiom.Tablet)
                {
                    frameWidth = width / 2;
                    MainStack.Orientation = StackOrientation.Horizontal;
                    MainFrame.VerticalOptions = LayoutOptions.FillAndExpand;
                    MainFrame.Margin = new Thickness(0);
                    MainFrame.CornerRadius = 0;
                    MainFrame.HasShadow = false;
                    MainFrameStack.VerticalOptions = LayoutOptions.StartAndExpand;
                    // WidthRequest is only applied when the half-width is positive.
                    if (frameWidth > 0)
                        MainFrame.WidthRequest = frameWidth;
                }
                else
                {
                    DefaultStyle(height);
                    return;
                }
            }
            else
            {
                DefaultStyle(height);
            }
        }

        /// <summary>
        /// Resetting WidthRequest to -1 drops the half-width left by the landscape layout, so after
        /// rotating to portrait the frame sizes itself again.
        /// </summary>
        void DefaultStyle(double height)
        {
            MainFrame.WidthRequest = -1;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // On a tablet the frame requests half the page height, e.g. 1024 high gives 512,
                // and it is pinned to the bottom with flat, shadowless edges.
                MainFrame.HeightRequest = height / 2;
                MainStack.Orientation = StackOrientation.Vertical;
                MainFrame.VerticalOptions = LayoutOptions.End;
                MainFrame.Margin = new Thickness(0);
                MainFrame.CornerRadius = 0;
                MainFrame.HasShadow = false;
                MainFrameStack.VerticalOptions = LayoutOptions.StartAndExpand;
                MainFrameStack.Margin = new Thickness(20, 0, 20, 0);
            }
            else
            {
                MainStack.Orientation = StackOrientation.Vertical;
                MainFrame.VerticalOptions = LayoutOptions.End;
                // On phones and portrait desktops the frame becomes a rounded, shadowed card. Its
                // -50 top margin pulls it 50 units up into the content above it.
                MainFrame.Margin = new Thickness(15, -50, 15, 15);
                MainFrameStack.VerticalOptions = LayoutOptions.EndAndExpand;
                MainFrame.CornerRadius = 5;
                MainFrame.HasShadow = true;
                MainFrameStack.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order, rejecting null or empty text. The first missing
        /// field shows its alert and ends the handler. Whitespace-only text passes these checks.
        /// </summary>
        async void SfButton_Clicked(object sender, EventArgs e)
        {
            if (NameEntry.Text == null)
            {
                await DisplayAlert("", "Name not entered", "OK");
                return;
            }

            if (NameEntry.Text == "")
            {
                await DisplayAlert("", "Name not entered", "OK");
                return;
            }

            if (MobileEntry.Text == null)
            {
                await DisplayAlert("", "Mobile Number not entered", "OK");
                return;
            }

            if (MobileEntry.Text == "")
            {
                await DisplayAlert("", "Mobile Number not entered", "OK");
                return;
            }

            if (EmailEntry.Text == null)
            {
                await DisplayAlert("", "Email not entered", "OK");
                return;
            }

            if (EmailEntry.Text == "")
            {
                await DisplayAlert("", "Email not entered", "OK");
                return;
            }

            if (FriendNameEntry.Text == null)
            {
                await DisplayAlert("", "Friend Name not entered", "OK");
                return;
            }

            if (FriendNameEntry.Text == "")
            {
                await DisplayAlert("", "Friend Name not entered", "OK");
                return;
            }

            if (FriendMobileEntry.Text == null)
            {
                await DisplayAlert("", "Friend Mobile not entered", "OK");
                return;
            }

            if (FriendMobileEntry.Text == "")
            {
                await DisplayAlert("", "Friend Mobile not entered", "OK");
                return;
            }

            if (FriendEmailEntry.Text == null)
            {
                await DisplayAlert("", "Friend Email not entered", "OK");
                return;
            }

            if (FriendEmailEntry.Text == "")
            {
                await DisplayAlert("", "Friend Email not entered", "OK");
                return;
            }

            // Connectivity is checked only after all fields pass, so the user sees field errors
            // before a network message.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            string nname = NameEntry.Text;
            string nmobile = MobileEntry.Text;
            string nemail = EmailEntry.Text;
            string fname = FriendNameEntry.Text;
            string fmobile = FriendMobileEntry.Text;
            string femail = FriendEmailEntry.Text;

            string ndescription = DescriptionEntry.Text;
            // The description is optional; null becomes an empty string before it is sent.
            if (ndescription == null)
            {
                ndescription = "";
            }

            InviteFriend inviteFriend = new InviteFriend();
            inviteFriend.SchoolId = Constants.SchoolOrgId;
            inviteFriend.Name = nname;
            inviteFriend.Mobile = nmobile;
            inviteFriend.Email = nemail;
            inviteFriend.FriendName = fname;
            inviteFriend.FriendMobile = fmobile;
            inviteFriend.FriendEmail = femail;
            inviteFriend.Description = ndescription;

            // The black-masked overlay stays up while the save is awaited and is hidden once the
            // call returns.
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            inviteFriend = await App.TodoManager.SaveInviteFriendAsync(inviteFriend);

            UserDialogs.Instance.HideLoading();

            // The server's result string decides the outcome: only the exact text "success"
            // counts, and any other value is shown to the user as the error message.
            if (inviteFriend.result == "success")
            {
                // On UWP the message goes through UserDialogs.Alert, which is not awaited, so the
                // fields are cleared while the alert is still open.
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    UserDialogs.Instance.Alert("Invite Friend information successfully sent.", "", "Ok");
                }
                else
                {
                    await DisplayAlert("", "Invite Friend information successfully sent.", "OK");
                }
                // The fields are cleared only after a successful save; on failure the entered
                // values stay so the user can resend.
                NameEntry.Text = "";
                MobileEntry.Text = "";
                EmailEntry.Text = "";
                FriendNameEntry.Text = "";
                FriendMobileEntry.Text = "";
                FriendEmailEntry.Text = "";
                DescriptionEntry.Text = "";
            }
            else
            {
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    UserDialogs.Instance.Alert(inviteFriend.result, "", "Ok");
                }
                else
                {
                    await DisplayAlert("", inviteFriend.result, "OK");
                }
            }
        }
    }
}
