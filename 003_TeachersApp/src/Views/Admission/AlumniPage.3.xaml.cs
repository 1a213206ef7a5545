using System;
using System.Text.RegularExpressions;
using TeachersApp.Accounting.Models.Admission;
using TeachersApp.Views.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Admission
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlumniPage : ContentPage
    {
        public AlumniPage()
        {
            InitializeComponent();
#if DEBUG
            MobileEntry.Text = "9999999998";
#endif
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            MainFrame.Margin = new Thickness(0, 0, 0, 30);

            BannerImage.HeightRequest = App.ScreenWidth * 9.66 / 100;

            if (App.ScreenHieght * 1 / 100 > 1)
            {
                MainStack.Padding = new Thickness(0, 0, 0, App.ScreenHieght * 1 / 100);

                BannerImage.HeightRequest = (App.ScreenWidth * 9.66 / 100) + 2;
                MainFrame.Margin = new Thickness(0, 0, 0, 40);
            }
            else
                MainStack.Padding = new Thickness(0, 0, 0, 0);

            switch (App.ScreenHeightClass)
            {
                default:
                    break;
                case 0:
                    if (App.ScreenDensity >= 3.0)
                    {
                        MainFrame.HeightRequest = App.ScreenHieght * 65 / 100;
                        MainFrame.WidthRequest = App.ScreenWidth * 90 / 100;
                        MainFrame.Margin = new Thickness(0, 0, 0, 30);
                        break;
                    }
                    MainFrame.HeightRequest = App.ScreenHieght * 75 / 100;
                    MainFrame.WidthRequest = App.ScreenWidth * 90 / 100;
                    MainFrame.Margin = new Thickness(0, 0, 0, 30);
                    break;
                case 1:
                    MainFrame.HeightRequest = App.ScreenHieght * 85 / 100;
                    MainFrame.WidthRequest = App.ScreenWidth * 90 / 100;
                    MainFrame.Margin = new Thickness(0, 0, 0, 30);
                    BannerImage.HeightRequest = App.ScreenWidth * 15 / 100;
                    MainStack.Padding = new Thickness(0, 0, 0, 20);

                    if (App.ScreenHieght * 1 / 100 > 1)
                    {
                        MainStack.Padding = new Thickness(0, 0, 0, App.ScreenHieght * 1 / 100);
                        MainFrame.Margin = new Thickness(0, 0, 0, 40);
                        BannerImage.HeightRequest = (App.ScreenWidth * 15 / 100) + 2;
                    }
                    break;
            }
        }

        private async void ValidateButton_Clicked(System.Object sender, System.EventArgs e)
        {
            ValidationLabel.IsVisible = false;
            WarningImage.IsVisible = false;

            if (string.IsNullOrEmpty(StudentNameEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the Name";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(MobileEntry.Text?.Trim()))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the Mobile Number";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (MobileEntry.Text.Trim()?.Length < 10 || MobileEntry.Text.Trim()?.Length > 15)
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter valid Mobile Number (10 - 15 digits)";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(EmailEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter Email Id";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (!Regex.IsMatch(EmailEntry.Text, @"^[^ ]+@[^ ]+\.[a-z]{2,3}$"))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter valid Email Id";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(FromClassEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the From Class Name";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(ToClassEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the To Class Name";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(FromYearEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the From Year Name";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(ToYearEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the To Year Name";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(OccupationEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the occupation";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else if (string.IsNullOrEmpty(MessageEntry.Text))
            {
                ValidationLabel.IsVisible = true;
                ValidationLabel.Text = "Please enter the Message";
                WarningImage.IsVisible = true;

                bool result = await DisplayAlert("", ValidationLabel.Text, "Ok", "Cancel");
                if (!result)
                    return;
            }
            else
            {
                ValidationLabel.IsVisible = false;
                WarningImage.IsVisible = false;

                var model = new ReqAlumniDetails
                {

                    AlumniDetailId = 0,
                    Name = StudentNameEntry.Text.Trim(),
                    Mobile = MobileEntry.Text.Trim(),
                    EmailId = EmailEntry.Text.Trim(),
                    FromClass = FromClassEntry.Text.Trim(),
                    ToClass = ToClassEntry.Text.Trim(),
                    FromYear = FromYearEntry.Text.Trim(),
                    ToYear = ToYearEntry.Text.Trim(),
                    Occupation = OccupationEntry.Text.Trim(),
                    Message = MessageEntry.Text.Trim(),
                    Source = "Mobile"

                };
                TeacherAppServices.Instance.PostAlumniDetails(model);
                await DisplayAlert("", "Alumni Details Posted successfully. We will get back to you soon.", "OK");
                await Navigation.PopModalAsync();
            }
        }

        async void LoginLabel_Tapped(object sender, EventArgs e)
        {
            var page = new UInfo();
            page.BackButtonPage = "AlumniPage";
            await Navigation.PushModalAsync(page);
        }

        async void EditButton_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
