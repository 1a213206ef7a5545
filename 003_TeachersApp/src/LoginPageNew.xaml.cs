using Acr.UserDialogs;
using FFImageLoading;
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static TeachersApp.Constants;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class LoginPageNew : ContentPage
    {
        string OTP = "";
        User localuser;
        IEnumerable<BranchBO> BranchList;

        public LoginPageNew()
        {            
            InitializeComponent();                      

            Xamarin.Forms.MessagingCenter.Subscribe<App, NotificationInfo>((App)Xamarin.Forms.Application.Current, "NotificationClicked", (s, notification) =>
            {
                if (notification != null)
                {
                    Constants.IsNotificationClicked = true;
                    Constants.NotificationMsgId = notification.message_id;                    
                    GetNotificationInfo();
                }
            });

            Title.Text = Constants.SchoolName;

            if (Constants.IsDirectSchool)
            {
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    ImageCtrl.HeightRequest = 230;

                    ImageCtrl.Source = "splash_logo.png";
                }
                else
                {
                    ImageCtrl.Source = "logo.png";
                }
                
                orgcodeEntry.Text = Constants.SchoolOrgId.ToString();

                orgcodeEntry.IsVisible = false;
                OrgnizationLabel.IsVisible = false;
            }
            else
            {
                ImageCtrl.Source = "signin.png";
            }

            if (Constants.IsBranchSelect)
            {
                FillBranches();

                OrgnizationLabel.Text = "Branch:";

                OrgnizationLabel.IsVisible = true;                
                BranchBorder.IsVisible = true;                                
            }

            RememberSwitch.IsToggled = true;

            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += (sender, args) =>
            {
            };

            var Users = App.Database.Get_Users();

            string[] colors1 = { "#5e7cea", "#ff7272", "#255ea6", "#f59083" };
            string[] colors2 = { "#1dcce3", "#f650c5", "#b350d1", "#fae188" };

            if (Constants.SchoolOrgId == 39)
            {
                colors1 = new string[] { "#056c56", "#ff7272", "#255ea6", "#f59083" };
                colors2 = new string[] { "#0ed342", "#f650c5", "#b350d1", "#fae188" };
            }

            if (Users != null)
            {
                Users = Users.Where(u => u.Password != "").ToList();
                int i = 0;

                foreach (var user in Users)
                {
                    user.BackgroundGradientStart = colors1[i];
                    user.BackgroundGradientEnd = colors2[i];

                    i++;

                    if (i == 4)
                    {
                        i = 0;
                    }
                }

                if (Users.Count > 0)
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
                    AddUserButton.IsVisible = false;
                }
            }

            Users2ListView.ItemsSource = Users;

            localuser = App.Database.Get_User();
            if (localuser != null)
            {
                orgcodeEntry.Text = localuser.SchoolId.ToString();
                usernameEntry.Text = localuser.ECode;
                passwordEntry.Text = localuser.Password;
                if (BranchList != null)
                {
                    BranchPicker.SelectedValue = localuser.CampusId;
                }

                if (Constants.IsDirectSchool)
                {
                    if (Device.Idiom == TargetIdiom.Tablet)
                    {
                        ImageCtrl.Source = "splash_logo.png";
                    }
                    else
                    {
                        ImageCtrl.Source = "logo.png";
                    }
                }                
                else
                {
                    ImageCtrl.Source = "http://demo.school-portal.example/Images/" + localuser.SchoolId.ToString() + "/Main_Logo.png";
                }                
            }
            else
            {
                if (!Constants.IsDirectSchool)
                {
                    orgcodeEntry.Text = "5";
                }
            }

            string version = DependencyService.Get<IDisplaySettings>().GetAppVersion();
            AppVersionLabel.Text = "Version: " + version;

            GetOTPLogin();
        }

        private async void GetOTPLogin()
        {
            Constants.IsOTPLogin = await App.TodoManager.GetIsOTPAsync(Constants.SchoolOrgId);
        }

        private async void FillBranches()
        {
            BranchList = App.Database.Get_BranchList();

            bool IsGet = false;

            if (BranchList == null)
            {                
                IsGet = true;
            }
            else
            {
                if (BranchList.Count() == 0)
                {
                    IsGet = true;
                }
            }

            if (IsGet)
            {
                BranchList = await App.TodoManager.GetBranchListAsync(Constants.SchoolOrgId);
                if (BranchList != null)
                    App.Database.Save_Branches(BranchList);
            }

            if (BranchList == null)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
            }
            else
            {
                if (BranchList.Count() == 0)
                {
                    await DisplayAlert("Alert", "Branch details not loaded", "OK");
                }
                else
                {
                    var ClassName = "";
                    int ClassId = 0;

                    List<Syncfusion.XForms.ComboBox.SfComboBoxItem> cslist = new List<Syncfusion.XForms.ComboBox.SfComboBoxItem>();

                    foreach (var eb in BranchList)
                    {
                        cslist.Add(new Syncfusion.XForms.ComboBox.SfComboBoxItem(eb.BranchName, ""));

                        if (ClassName == "")
                        {
                            ClassName = eb.BranchName;
                        }

                        if (ClassId == 0)
                        {
                            ClassId = eb.BranchId;
                        }
                    }

                    BranchPicker.DataSource = BranchList;

                    if (cslist.Count == 1)
                    {
                        BranchPicker.SelectedValue = ClassId;
                    }
                    else
                    {
                        BranchPicker.SelectedValue = null;

                        BranchPicker.SelectedIndex = -1;
                        BranchPicker.Watermark = "Branch";

                        BranchPicker.Text = "Branch";
                    }

                    if(BranchList.Count() > 0)
                    {
                        BranchPicker.SelectedIndex = 0;

                        if (localuser != null)
                        {
                            BranchPicker.SelectedValue = localuser.CampusId;
                        }
                    }
                }
            }
        }

        [Obsolete]
        async void GetNotificationInfo()
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Constants.UserInfo = App.Database.Get_User();

                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                var notify = App.Database.Get_eCommunicationNotifyById(Constants.NotificationMsgId);

                var notifystr = "";
                if(notify == null)
                {
                    notifystr = await App.TodoManager.GetNotificationInfoAsync(Constants.UserInfo.SchoolId, Constants.NotificationMsgId);
                }
                else
                {
                    notifystr = notify.student_Id.ToString() + "," + notify.category_Id.ToString() + "," + notify.communication_id.ToString();

                    Constants.IsNotifyFound = true;
                    Constants.IsFirst = false;
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                if (notifystr != null)
                {
                    var notifyarr = notifystr.Split(',');

                    if (notifyarr.Length > 1)
                    {
                        notifyarr[0] = notifyarr[0].Replace('"', '~');
                        notifyarr[0] = notifyarr[0].Replace("~", "");

                        notifyarr[1] = notifyarr[1].Replace('"', '~');
                        notifyarr[1] = notifyarr[1].Replace("~", "");

                        notifyarr[2] = notifyarr[2].Replace('"', '~');
                        notifyarr[2] = notifyarr[2].Replace("~", "");

                        Constants.NotificationCategoryId = Convert.ToInt32(notifyarr[1]);
                        Constants.NotificationCommunicationId = Convert.ToInt32(notifyarr[2]);

                        if (App.IsUserLoggedIn)
                        {
                            if (Constants.UserInfo.StudentId != Convert.ToInt32(notifyarr[0]))
                            {
                                Application.Current.Properties["IsLoggedIn"] = false;
                                App.IsUserLoggedIn = false;
                            }
                        }

                        if (!App.IsUserLoggedIn)
                        {
                            localuser = App.Database.Get_User_By_Id(Convert.ToInt32(notifyarr[0]));

                            if (localuser != null)
                            {
                                FillBranches();
                                orgcodeEntry.Text = localuser.SchoolId.ToString();
                                usernameEntry.Text = localuser.ECode;
                                passwordEntry.Text = localuser.Password;
                                BranchPicker.SelectedValue = localuser.CampusId;

                                if (Constants.IsDirectSchool)
                                {
                                    ImageCtrl.Source = "logo.png";
                                }
                                else
                                {
                                    ImageCtrl.Source = "http://demo.school-portal.example/Images/" + localuser.SchoolId.ToString() + "/Main_Logo.png";
                                }
                                
                                OnLoginButtonClicked(LoginButton, null);
                            }
                            else
                            {
                                await DisplayAlert("Alert", "Student details not found", "OK");
                            }
                        }
                        else
                        {
                            if (Constants.IsNotificationClicked)
                            {
                                if (Constants.NotificationCategoryId != 0)
                                {
                                    FillBranches();

                                    OrgnizationLabel.IsVisible = false;
                                    orgcodeEntry.IsVisible = false;
                                    BranchBorder.IsVisible = false;

                                    usernameEntry.IsVisible = false;
                                    passwordEntry.IsVisible = false;
                                    RememberGrid.IsVisible = false;
                                    LoginButton.IsVisible = false;
                                    messageLabel.IsVisible = false;

                                    AppVersionLabel.IsVisible = false;
                                    PoweredLabel.IsVisible = false;

                                    try
                                    {
                                        await App.GeteCommunicationsWeb();
                                    }
                                    catch (Exception ex)
                                    {
                                        await DisplayAlert("Error", ex.Message, "OK");
                                    }

                                    Constants.CategoryId = Constants.NotificationCategoryId;
                                    Constants.CategoryTitle = Constants.GetCategoryTitle_By_Id(Constants.NotificationCategoryId);

                                    if (App.DisplaySettings == null)
                                    {
                                        await DisplayAlert("Error", "Display Settings not initialized", "OK");
                                        return;
                                    }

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
                        }
                    }
                }
            }
        }

        void OnSignUpButtonClicked(object sender, EventArgs e)
        {
        }

        void OnagentcodeEntry_Completed(object sender, System.EventArgs e)
        {
            usernameEntry.Focus();
        }

        void OnusernameEntry_Completed(object sender, System.EventArgs e)
        {
            passwordEntry.Focus();
        }

        [Obsolete]
        void OnpasswordEntry_Completed(object sender, System.EventArgs e)
        {
            OnLoginButtonClicked(LoginButton, e);
        }
    }
}
