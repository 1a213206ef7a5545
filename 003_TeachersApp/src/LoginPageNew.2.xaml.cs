using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using System.Net.Mail;
using System.Collections;
using System.Data;
using Syncfusion.ListView.XForms;

namespace TeachersApp
{
    public partial class LoginPageNew : ContentPage
    {
        IEnumerable<Models.BranchBO> BranchList;

        private async void OnLoginButtonClicked(object sender, EventArgs e)
        {
            messageLabel.Text = "";
            if (orgcodeEntry.Text == "")
            {
                await DisplayAlert("", "Orgnization Code not entered.", "OK");
                return;
            }
            if (usernameEntry.Text == "")
            {
                await DisplayAlert("", "User Name not entered.", "OK");
                return;
            }


            if (passwordEntry.Text == "")
            {
                await DisplayAlert("", "Password not entered.", "OK");
                return;
            }

            if (Constants.IsBranchSelect)
            {
                if (BranchPicker.SelectedIndex == -1)
                {
                    await DisplayAlert("", "Branch not entered.", "OK");
                    return;
                }
            }

            (sender as Syncfusion.XForms.Buttons.SfButton).IsEnabled = false;
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);

            string errorMessage = "";
            var IsLocal = false;
            var isValid = false;
            User user;
            string BranchId;
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                IsLocal = true;
                Constants.IsLocal = true;
                user = App.Database.Get_User(usernameEntry.Text, passwordEntry.Text);
                if (user != null)
                {
                    isValid = true;
                }
            }
            else
            {
                BranchId = "0";

                if (Constants.IsBranchSelect)
                {
                    if (BranchPicker.SelectedValue != null)
                    {
                        BranchId = BranchPicker.SelectedValue.ToString();
                    }
                }

                user = App.Database.Get_User(usernameEntry.Text, passwordEntry.Text);
                if (user != null)
                {
                    if (Constants.IsBranchSelect)
                    {
                        if (user.CampusId == Convert.ToInt32(BranchId))
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        isValid = true;
                    }

                    if (user.IsTeacher)
                    {
                        isValid = false;
                    }


                }
                if (Constants.IsOTPLogin)
                {

                    var model = Xamarin.Essentials.DeviceInfo.Model;
                    var manufacturer = Xamarin.Essentials.DeviceInfo.Manufacturer;
                    var device = Xamarin.Essentials.DeviceInfo.Name;
                    var version = Xamarin.Essentials.DeviceInfo.VersionString;
                    var platform = Xamarin.Essentials.DeviceInfo.Platform.ToString();
                    var idiom = Xamarin.Essentials.DeviceInfo.Idiom.ToString();
                    var dtype = Xamarin.Essentials.DeviceInfo.DeviceType.ToString();

                    string devinfo = model + ", " + manufacturer + ", " + device + ", " + version + ", " + platform + ", " + idiom + ", " + dtype;
                    string token = DependencyService.Get<INotification>().GetToken();
                    App.TodoManager = new TodoItemManager(new RestService(usernameEntry.Text, passwordEntry.Text, BranchId + ":" + orgcodeEntry.Text + ":" + token + "|" + platform +"|"+ devinfo));
                }
                else
                {
                    App.TodoManager = new TodoItemManager(new RestService(usernameEntry.Text, passwordEntry.Text, BranchId + ":" + orgcodeEntry.Text));
                }

                user = await App.TodoManager.IsLoginAsync();
                if (user != null)
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                    errorMessage = await App.TodoManager.GetLoginFailStatusAsync(Convert.ToInt32(orgcodeEntry.Text), usernameEntry.Text, passwordEntry.Text, BranchId);
                }
            }
            if (isValid)
            {
                Constants.Username = user.Agency_Name;
                Constants.Password = passwordEntry.Text;
                user.Agency_Code = passwordEntry.Text;
                if (RememberSwitch.IsToggled)
                {
                    user.Password = passwordEntry.Text;
                }
                else
                {
                    user.Password = "";
                }
                user.ACode = usernameEntry.Text;
                user.ECode = usernameEntry.Text;
                Constants.UserInfo = user;
                if (user.IsStudent | user.IsTeacher | user.IsAdmin)
                {

                    if (user.IsStudent)
                    {
                        if (!IsLocal)
                        {
                            await App.GeteCommunicationCategory();
                        }
                        else
                        {
                            Constants.CommunicationCategoryList = App.Database.Get_eComm_Category().ToList();
                        }

                    }
                    else if (user.IsTeacher | user.IsAdmin)
                    {
                        if (!IsLocal)
                        {
                            Constants.CommunicationCategoryList = await App.TodoManager.GetMessageCategoryListAsync(user.SchoolId);
                        }
                        if (Constants.CommunicationCategoryList == null)
                        {
                            Constants.CommunicationCategoryList = new List<Models.eCommunicationCategory>();
                        }
                    }

                    if (user.IsStudent && !user.IsAttendance && !user.IsMarks && !user.IsFee && !user.IsDue && !user.IsPaid)
                    {
                        Constants.UserInfo.IsCommunicationOnly = true;
                    }
                }
                if (!IsLocal)
                {
                    if (user.IsStudent)
                    {
                        try
                        {
                            string token = DependencyService.Get<INotification>().GetToken();
                            if (token != null)
                            {
                                if (App.Database.Get_Device(token + "`" + user.StudentId.ToString()) == null)
                                {
                                    string devName = App.DisplaySettings.GetDevice();
                                    var model = Xamarin.Essentials.DeviceInfo.Model;
                                    var manufacturer = Xamarin.Essentials.DeviceInfo.Manufacturer;
                                    var device = Xamarin.Essentials.DeviceInfo.Name;
                                    var version = Xamarin.Essentials.DeviceInfo.VersionString;
                                    var platform = Xamarin.Essentials.DeviceInfo.Platform.ToString();
                                    var idiom = Xamarin.Essentials.DeviceInfo.Idiom.ToString();
                                    var dtype = Xamarin.Essentials.DeviceInfo.DeviceType.ToString();

                                    string devinfo = model + ", " + manufacturer + ", " + device + ", " + version + ", " + platform + ", " + idiom + ", " + dtype;


                                    if (Constants.IsOTPLogin)
                                    {
                                        if (Constants.UserInfo.Categories != null)
                                        {
                                            if (Constants.UserInfo.Categories.StartsWith("OTPSENT"))
                                            {
                                                string otpc = Constants.UserInfo.Categories.Replace("OTPSENT", "");
                                                devinfo = devinfo + "|" + otpc;
                                            }
                                        }
                                    }

                                    var dttResult = await App.TodoManager.GetDeviceIdNewAsync(user.SchoolId, user.StudentId, token, devName, devinfo);
                                    if (dttResult.Contains("Device registered"))
                                    {
                                        App.Database.Save_Device(new Models.DeviceInfo() { token = token + "`" + user.StudentId.ToString(), device = devName });
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            await DisplayAlert("Error", ex.Message.ToString(), "OK");
                        }

                        if (Constants.IsNotificationClicked && Constants.NotificationCategoryId != 0)
                        {
                            if (!Constants.IsNotifyFound)
                            {
                                try
                                {
                                    await App.GeteCommunicationsWeb();
                                }
                                catch (Exception ex)
                                {
                                    await DisplayAlert("Error", ex.Message.ToString(), "OK");
                                }
                            }
                        }
                    }

                    if (!IsLocal)
                    {
                        App.Database.Save_User(user);
                    }
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                Application.Current.Properties["IsLoggedIn"] = true;
                App.IsUserLoggedIn = true;
                if (Constants.IsOTPLogin)
                {
                    if (Constants.UserInfo.Categories != null)
                    {
                        if (Constants.UserInfo.Categories.StartsWith("OTPSENT"))
                        {
                            OTP = Constants.UserInfo.Categories.Replace("OTPSENT", "");
                            OTPBorder.IsVisible = true;
                            OTPButton.IsVisible = true;
                            MobileBorder.IsVisible = true;
                            string mob = Constants.UserInfo.MobileNo;
                            if (mob.Length > 6)
                            {
                                mob = mob.Substring(0, 3) + "XXXX" + mob.Substring(mob.Length - 3);
                            }
                            mobileEntry.Text = "OTP Sent to " + mob;
                            usernameEntry.IsEnabled = false;
                            BranchBorder.IsVisible = false;
                            PasswordBorder.IsVisible = false;
                            RememberGrid.IsVisible = false;
                            LoginButton.IsVisible = false;
                            SkipButton.IsVisible = false;
                            Users2ListView.IsVisible = false;
                            return;
                        }
                        else if (Constants.UserInfo.Categories.StartsWith("AlreadyRegistered"))
                        {
                            await DisplayAlert("Error", Constants.UserInfo.Categories.Replace("AlreadyRegistered|", ""), "OK");
                            return;
                        }
                    }
                }
                if (Constants.IsNotificationClicked && Constants.NotificationCategoryId != 0)
                {
                    Constants.CategoryId = Constants.NotificationCategoryId;
                    Constants.CategoryTitle = Constants.GetCategoryTitle_By_Id(Constants.NotificationCategoryId);

                    if (App.DisplaySettings == null)
                    {
                        await DisplayAlert("Error", "Display Settings not initialized", "OK");
                    }
                    else
                    {
                        if (App.DisplaySettings.GetDevice() == "Android")
                        {
                            if (Convert.ToInt32(App.DisplaySettings.GetVersion().Substring(0, 1)) >= 5)
                            {
                                App.GoToRoot();
                            }
                            else
                            {
                                App.GoToRoot();
                            }
                        }
                        else
                        {
                            App.GoToRoot();
                        }
                    }
                }
                else
                {
                    if (App.DisplaySettings.GetDevice() == "Android")
                    {
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Substring(0, 1)) >= 5)
                        {
                            if (!Constants.IsMainLoad)
                            {
                                App.GoToRoot();
                            }
                            else
                            {
                                App.GoToRoot2();
                            }
                        }
                        else
                        {
                            if (Constants.UserInfo.IsStudent)
                            {
                                Navigation.PushAsync(new HomePageNew());
                            }
                            else
                            {
                                Navigation.PushAsync(new HomePageNew());
                            }
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new HomePageNew());
                    }
                }

            }
            else
            {
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    errorMessage = "Please check internet connection";
                }
                messageLabel.Text = errorMessage;
                passwordEntry.Text = string.Empty;
                (sender as Syncfusion.XForms.Buttons.SfButton).IsEnabled = true;
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }
        string OTP;
        private async void OnOTPButtonClicked(object sender, EventArgs e)
        {
            if (otpEntry.Text == "")
            {
                await DisplayAlert("", "OTP not entered.", "OK");
                return;
            }

            if (otpEntry.Text != OTP)
            {
                await DisplayAlert("", "Please enter valid OTP", "OK");
                return;
            }
            string token = DependencyService.Get<INotification>().GetToken();
            if (token != null)
            {
                string devName = App.DisplaySettings.GetDevice();
                string otpa = OTP;
                var rresult = await App.TodoManager.GetDeviceOTPAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, token, devName, otpa);
            }
            if (Constants.IsNotificationClicked && Constants.NotificationCategoryId != 0)
            {
                Constants.CategoryId = Constants.NotificationCategoryId;

                Constants.CategoryTitle = Constants.GetCategoryTitle_By_Id(Constants.NotificationCategoryId);
                if (App.DisplaySettings == null)
                {
                    await DisplayAlert("Error", "Display Settings not initialized", "OK");
                }
                else
                {
                    if (App.DisplaySettings.GetDevice() == "Android")
                    {
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Substring(0, 1)) >= 5)
                        {
                            App.GoToRoot();
                        }
                        else
                        {
                            App.GoToRoot();
                        }
                    }
                    else
                    {
                        App.GoToRoot();
                    }
                }

            }
            else
            {
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Substring(0, 1)) >= 5)
                    {
                        if (!Constants.IsMainLoad)
                        {
                            App.GoToRoot();
                        }
                        else
                        {
                            App.GoToRoot2();
                        }
                    }
                    else
                    {
                        if (Constants.UserInfo.IsStudent)
                        {
                            Navigation.PushAsync(new HomePageNew());
                        }
                        else
                        {
                            Navigation.PushAsync(new HomePageNew());
                        }
                    }
                }
                else
                {
                    App.GoToRoot();
                }
            }
        }

        [Obsolete]
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Device.OnPlatform("https://itunes.apple.com/ca/app/id1280859141?mt=8", "https://play.google.com/store/apps/details?id=" + Constants.SchoolAndroidId, "")));
        }

        private void usernameEntry_Focused(object sender, FocusEventArgs e)
        {

        }

        private void passwordEntry_Focused(object sender, FocusEventArgs e)
        {

        }
        [Obsolete]
        private void OnSkipButtonClicked(object sender, EventArgs e)
        {
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Substring(0, 1)) >= 5)
                {
                    App.GoToRootNoSignIn();
                }
                else
                {
                    Navigation.PushAsync(new HomePageNoSignInPage());
                }

            }
            else
            {
                App.GoToRootNoSignIn();
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            TitleLabel.IsVisible = false;
            OrgnizationLabel.IsVisible = false;
            orgcodeEntry.IsVisible = false;
            BranchBorder.IsVisible = false;
            UserBorder.IsVisible = false;
            usernameEntry.IsVisible = false;
            BlankLabel.IsVisible = false;
            PasswordBorder.IsVisible = false;
            passwordEntry.IsVisible = false;
            RememberGrid.IsVisible = false;
            LoginButton.IsVisible = false;
            messageLabel.IsVisible = false;
            AddUserButton.IsVisible = true;
            Users2ListView.IsVisible = true;
            BackButton.IsVisible = false;
            NullButton.IsVisible = true;
        }

        private void Users2ListView_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            var user = (e.AddedItems[0]) as User;
            if (user != null)
            {
                usernameEntry.Text = user.ECode;
                passwordEntry.Text = user.Password;
                if (BranchList != null)
                {
                    BranchPicker.SelectedValue = user.CampusId;
                }
                OnLoginButtonClicked(LoginButton, null);
            }
        }

        private void AddUserButton_Clicked(object sender, EventArgs e)
        {
            TitleLabel.IsVisible = true;

            if (!Constants.IsDirectSchool)
            {
                orgcodeEntry.Text = "5";
            }
            if (Constants.IsBranchSelect)
            {
                BranchBorder.IsVisible = true;
            }
            UserBorder.IsVisible = true;
            usernameEntry.IsVisible = true;
            BlankLabel.IsVisible = true;
            PasswordBorder.IsVisible = true;
            passwordEntry.IsVisible = true;
            RememberGrid.IsVisible = true; ;
            LoginButton.IsVisible = true;
            messageLabel.IsVisible = true;
            usernameEntry.Text = "";
            passwordEntry.Text = "";
            Users2ListView.IsVisible = false;
            AddUserButton.IsVisible = false;
            BackButton.IsVisible = true;
            NullButton.IsVisible = false;
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        public void FillUsers()
        {
            List<User> UsersList = App.Database.Get_Users();
            if (UsersList != null)
            {
                UsersList = UsersList.Where(u => u.Password != "").ToList();
                string[] startColors = { "#5e7cea", "#ff7272", "#255ea6", "#f59083" };
                string[] endColors = { "#1dcce3", "#f650c5", "#b350d1", "#fae188" };
                int colorcount = 0;
                foreach (var uss in UsersList)
                {
                    uss.BackgroundGradientStart = startColors[colorcount];
                    uss.BackgroundGradientEnd = endColors[colorcount];
                    colorcount = colorcount + 1;
                    if (colorcount == 4)
                    {
                        colorcount = 0;
                    }
                }
                if (UsersList.Count > 0)
                {
                    TitleLabel.IsVisible = false;
                    OrgnizationLabel.IsVisible = false;
                    orgcodeEntry.IsVisible = false;
                    BranchBorder.IsVisible = false;
                    UserBorder.IsVisible = false;
                    usernameEntry.IsVisible = false;
                    BlankLabel.IsVisible = false;
                    PasswordBorder.IsVisible = false;
                    passwordEntry.IsVisible = false;
                    RememberGrid.IsVisible = false;
                    LoginButton.IsVisible = false;
                    messageLabel.IsVisible = false;
                    AddUserButton.IsVisible = true;
                    Users2ListView.IsVisible = true;
                }
                else
                {
                    Users2ListView.IsVisible = false;
                }
            }
            Users2ListView.ItemsSource = UsersList;
        }

        private async void DeleteUserButton_Clicked(object sender, EventArgs e)
        {
            var user = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as User;
            if (user != null)
            {
                if (App.Database.Delete_User(user) > 0)
                {
                    string token = DependencyService.Get<INotification>().GetToken();
                    string devName = App.DisplaySettings.GetDevice();

                    await App.TodoManager.GetDeviceIdDeleteAsync(Constants.SchoolOrgId, user.StudentId, token, devName);
                    App.Database.Delete_Device(new Models.DeviceInfo() { token = token + "`" + user.StudentId.ToString(), device = devName });
                    FillUsers();
                }
            }
        }
    }
}
