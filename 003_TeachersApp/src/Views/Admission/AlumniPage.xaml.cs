using System;
using Acr.UserDialogs;
using Plugin.Connectivity;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp.Views.Admission
{
    public partial class AlumniPage : ContentPage
    {
        /// <summary>
        /// Half the page width, assigned only in the wide desktop/tablet branch; the field keeps
        /// its last value between size allocations.
        /// </summary>
        double frameWidth;
        public AlumniPage()
        {
            InitializeComponent();
            // Plain string concatenation adds no separator, so App.BaseDSImageUrl must already end
            // where the file name can follow.
            BannerImage.Source = App.BaseDSImageUrl + "alumni.jpg";
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Landscape means width strictly greater than height, so a square size goes to
            // DefaultStyle. Example: a 1024x768 tablet gets frameWidth 512 and a horizontal stack.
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
                    // Keeps a zero or negative width from being applied as the frame's
                    // WidthRequest.
                    if (frameWidth > 0)
                    {
                        MainFrame.WidthRequest = frameWidth;
                    }
                }
                else
                {
                    // Phones in landscape still get the stacked default layout.
                    DefaultStyle(height);
                }
            }
            else
            {
                // Every portrait or square size, on any idiom, uses the stacked default layout.
                DefaultStyle(height);
            }
        }

        /// <summary>
        /// Stacked layout: tablets get a flat, shadowless frame sized to half the page height
        /// (height 1024 gives 512), other idioms get a rounded, shadowed card.
        /// </summary>
        private void DefaultStyle(double height)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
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
                // The negative top margin pulls the card 50 units up so it overlaps the element
                // above it.
                MainFrame.Margin = new Thickness(15, -50, 15, 15);
                MainFrameStack.VerticalOptions = LayoutOptions.EndAndExpand;
                MainFrame.CornerRadius = 5;
                MainFrame.HasShadow = true;
                MainFrameStack.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Checks fields in a fixed order and shows only the first missing one; no request is sent
        /// until all required fields are filled.
        /// </summary>
        private async void SfButton_Clicked(object sender, EventArgs e)
        {
            // Null and empty are tested separately, and whitespace-only text passes both checks.
            if (StudentNameEntry.Text == null)
            {
                await DisplayAlert("", "Student Name not entered", "OK");
                return;
            }
            if (StudentNameEntry.Text == "")
            {
                await DisplayAlert("", "Student Name not entered", "OK");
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
            if (FromClassEntry.Text == null)
            {
                await DisplayAlert("", "Studied from Class not entered", "OK");
                return;
            }
            if (FromClassEntry.Text == "")
            {
                await DisplayAlert("", "Studied from Class not entered", "OK");
                return;
            }
            if (ToClassEntry.Text == null)
            {
                await DisplayAlert("", "Studied to Class not entered", "OK");
                return;
            }
            if (ToClassEntry.Text == "")
            {
                await DisplayAlert("", "Studied to Class not entered", "OK");
                return;
            }
            if (FromYearEntry.Text == null)
            {
                await DisplayAlert("", "Studied from Year not entered", "OK");
                return;
            }
            if (FromYearEntry.Text == "")
            {
                await DisplayAlert("", "Studied from Year not entered", "OK");
                return;
            }
            if (ToYearEntry.Text == null)
            {
                await DisplayAlert("", "Studied to Year not entered", "OK");
                return;
            }
            if (ToYearEntry.Text == "")
            {
                await DisplayAlert("", "Studied to Year not entered", "OK");
                return;
            }
            if (OccupationEntry.Text == null)
            {
                await DisplayAlert("", "Your Present Occupation not entered", "OK");
                return;
            }
            if (OccupationEntry.Text == "")
            {
                await DisplayAlert("", "Your Present Occupation not entered", "OK");
                return;
            }
            // Connectivity is checked only after every required field has passed.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            string StudentName = StudentNameEntry.Text;
            string Mobile = MobileEntry.Text;
            string Email = EmailEntry.Text;
            string FromClass = FromClassEntry.Text;
            string ToClass = ToClassEntry.Text;
            string FromYear = FromYearEntry.Text;
            string ToYear = ToYearEntry.Text;
            string Occupation = OccupationEntry.Text;
            string Message = MessageEntry.Text;
            // The message field is optional; null is normalized to an empty string before it is
            // sent.
            if (Message == null)
            {
                Message = "";
            }
            Alumni al = new Alumni();
            // The school identifier comes from Constants rather than from the user's input.
            al.SchoolId = Constants.SchoolOrgId;
            al.StudentName = StudentName;
            al.Mobile = Mobile;
            al.Email = Email;
            al.FromClass = FromClass;
            al.ToClass = ToClass;
            al.FromYear = FromYear;
            al.ToYear = ToYear;
            al.Occupation = Occupation;
            al.Message = Message;
            // The mask stays up for the whole await and is hidden once the save call returns.
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // al is replaced by the object the manager returns, and its result field decides
            // success or failure.
            al = await App.TodoManager.SaveApplyAlumniAsync(al);
            UserDialogs.Instance.HideLoading();
            if (al.result == "success")
            {
                // On UWP the UserDialogs alert is used and not awaited, so the fields below are
                // cleared while it is still showing.
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    UserDialogs.Instance.Alert("Alumni information successfully sent.", "", "Ok");
                }
                else
                {
                    await DisplayAlert("", "Alumni information successfully sent.", "OK");
                }
                // Entries are cleared only on success; on failure they keep their text so the user
                // can retry.
                StudentNameEntry.Text = "";
                MobileEntry.Text = "";
                EmailEntry.Text = "";
                FromClassEntry.Text = "";
                ToClassEntry.Text = "";
                FromYearEntry.Text = "";
                ToYearEntry.Text = "";
                OccupationEntry.Text = "";
                MessageEntry.Text = "";
            }
            else
            {
                if (App.DisplaySettings.GetDevice() == "UWP")
                {
                    // Any result other than "success" is shown to the user verbatim as the
                    // message.
                    UserDialogs.Instance.Alert(al.result, "", "Ok");
                }
                else
                {
                    await DisplayAlert("", al.result, "OK");
                }
            }
        }
    }
}
