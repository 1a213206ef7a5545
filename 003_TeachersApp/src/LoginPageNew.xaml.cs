using Acr.UserDialogs;
using FFImageLoading;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Cards;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms.Internals;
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
        /// <summary>
        /// Code taken from the server's Categories text after the "OTPSENT" prefix during login,
        /// and compared with the typed code in OnOTPButtonClicked. It stays empty until a login
        /// returns that prefix.
        /// </summary>
        string OTP = "";
        /// <summary>
        /// Saved user used to prefill the form and to pick a branch in FillBranches. It is loaded
        /// in the constructor or replaced by the student named in a clicked notification.
        /// </summary>
        User localuser;
        /// <summary>
        /// Branch list, null until FillBranches assigns it. Callers check for null before setting
        /// BranchPicker.SelectedValue so that a branch is only chosen once the picker has data.
        /// </summary>
        IEnumerable<BranchBO> BranchList;

        /// <summary>
        /// Order matters here: the template and notification subscription are set up first, then
        /// logo and branch setup, then the saved-user list, then prefilling from localuser (which
        /// reads BranchList), and finally the version label and the OTP flag request.
        /// </summary>
        public LoginPageNew()
        {            
            InitializeComponent();                      
            // Each list item gets its own card built by LoadStudentCardTemplate, with bindings
            // resolved against the User it displays.
            Users2ListView.ItemTemplate = new DataTemplate(LoadStudentCardTemplate);

            // Listens on the running App instance; the sender cast assumes Application.Current is
            // the App type.
            Xamarin.Forms.MessagingCenter.Subscribe<App, NotificationInfo>((App)Xamarin.Forms.Application.Current, "NotificationClicked", (s, notification) =>
            {
                if (notification != null)
                {
                    // The flag and message id are set before GetNotificationInfo because that
                    // method reads NotificationMsgId, and the login path later reads
                    // IsNotificationClicked.
                    Constants.IsNotificationClicked = true;
                    Constants.NotificationMsgId = notification.message_id;                    
                    GetNotificationInfo();
                }
            });

            Title.Text = Constants.SchoolName;

            // For a direct school the organisation code is fixed to Constants.SchoolOrgId and
            // hidden from the user; tablets get the taller splash logo.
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
                
                // Filling the hidden entry lets the empty-field check in OnLoginButtonClicked pass
                // and puts the org code into the RestService credential string.
                orgcodeEntry.Text = Constants.SchoolOrgId.ToString();

                orgcodeEntry.IsVisible = false;
                OrgnizationLabel.IsVisible = false;
            }
            else
            {
                ImageCtrl.Source = "signin.png";
            }

            // FillBranches is async void and not awaited. It reads the local cache synchronously,
            // so when cached branches exist BranchList is already set by the time the prefill
            // below checks it; when it must go to the server, the constructor carries on first.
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

            // Saved accounts from the local database, used for the card list.
            var Users = App.Database.Get_Users();

            string[] colors1 = { "#5e7cea", "#ff7272", "#255ea6", "#f59083" };
            string[] colors2 = { "#1dcce3", "#f650c5", "#b350d1", "#fae188" };

            // For SchoolOrgId 39 only the first start/end colour pair differs; the other three
            // pairs are the same.
            if (Constants.SchoolOrgId == 39)
            {
                colors1 = new string[] { "#056c56", "#ff7272", "#255ea6", "#f59083" };
                colors2 = new string[] { "#0ed342", "#f650c5", "#b350d1", "#fae188" };
            }

            if (Users != null)
            {
                // Keeps only users with a non-empty password; accounts saved with Remember
                // switched off get Password "" at login and so drop out of this list.
                Users = Users.Where(u => u.Password != "").ToList();
                // Colours cycle through the four pairs: with 6 users, i runs 0,1,2,3,0,1, so the
                // fifth user reuses the first pair.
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

                // With at least one remembered user the whole form is hidden and the cards plus
                // the Add User button are shown; otherwise the form stays as built.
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

            // Bound even when Users is null or empty, which leaves the list with no items.
            Users2ListView.ItemsSource = Users;

            // A single saved user, used to prefill the form and to choose which logo to show.
            localuser = App.Database.Get_User();
            if (localuser != null)
            {
                orgcodeEntry.Text = localuser.SchoolId.ToString();
                usernameEntry.Text = localuser.ECode;
                passwordEntry.Text = localuser.Password;
                // BranchList is non-null here only if FillBranches has already assigned it
                // synchronously from the cache.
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
                    // A school that is not direct loads its logo from a remote path built from the
                    // saved SchoolId.
                    ImageCtrl.Source = "http://demo.school-portal.example/Images/" + localuser.SchoolId.ToString() + "/Main_Logo.png";
                }                
            }
            else
            {
                if (!Constants.IsDirectSchool)
                {
                    // With no saved user the organisation code starts as "5" for schools that are
                    // not direct; AddUserButton_Clicked resets to the same value.
                    orgcodeEntry.Text = "5";
                }
            }

            // The version string comes from the platform's IDisplaySettings service.
            string version = DependencyService.Get<IDisplaySettings>().GetAppVersion();
            AppVersionLabel.Text = "Version: " + version;

            // Not awaited, so Constants.IsOTPLogin keeps its earlier value until the server
            // answers; a login started before then uses that earlier value.
            GetOTPLogin();
        }

        /// <summary>
        /// Asks the server whether OTP login applies to Constants.SchoolOrgId and stores the answer
        /// in a static flag that OnLoginButtonClicked reads.
        /// </summary>
        private async void GetOTPLogin()
        {
            Constants.IsOTPLogin = await App.TodoManager.GetIsOTPAsync(Constants.SchoolOrgId);
        }

        /// <summary>
        /// Loads branches from the local database first and goes to the server only when the cache
        /// is null or empty; a non-null server result is cached. It then binds the picker and picks
        /// an initial selection.
        /// </summary>
        private async void FillBranches()
        {
            BranchList = App.Database.Get_BranchList();

            // IsGet becomes true for both a null list and an empty list, so either case triggers
            // the server request.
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
                // Only a non-null result is saved; a null result falls through to the alert below.
                if (BranchList != null)
                    App.Database.Save_Branches(BranchList);
            }

            // A null list and an empty list produce the same alert and leave the picker unbound.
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
                    // The loop keeps the first branch's id in ClassId, used when there is exactly
                    // one branch.
                    var ClassName = "";
                    int ClassId = 0;

                    // The count of this list equals the number of branches and decides the
                    // single-branch case.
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

                    // One branch: select its id directly. Several branches: clear the selection
                    // and show "Branch" as the placeholder.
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

                    // This count is always above zero here, so the selection finally lands on
                    // index 0, or on localuser.CampusId when a saved user exists. With 3 branches
                    // and no saved user, the first branch ends up selected.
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
                // Refreshes UserInfo from the database because the server lookup below needs its
                // SchoolId.
                Constants.UserInfo = App.Database.Get_User();

                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                // Looks up the local notification record by the id stored from the MessagingCenter
                // callback.
                var notify = App.Database.Get_eCommunicationNotifyById(Constants.NotificationMsgId);

                var notifystr = "";
                if(notify == null)
                {
                    // Without a saved user there is no SchoolId to query with, so loading is
                    // hidden and nothing else happens.
                    if (Constants.UserInfo == null)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        return;
                    }

                    notifystr = await App.TodoManager.GetNotificationInfoAsync(Constants.UserInfo.SchoolId, Constants.NotificationMsgId);
                }
                else
                {
                    // The local record is formatted into the same "student,category,communication"
                    // text the server returns, for example "12,3,45", so both sources share the
                    // parsing below.
                    notifystr = notify.student_Id.ToString() + "," + notify.category_Id.ToString() + "," + notify.communication_id.ToString();

                    // IsNotifyFound tells OnLoginButtonClicked that the communication is known
                    // locally, so it skips GeteCommunicationsWeb.
                    Constants.IsNotifyFound = true;
                    Constants.IsFirst = false;
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                // A null server answer leaves everything unchanged.
                if (notifystr != null)
                {
                    var notifyarr = notifystr.Split(',');

                    // Text with fewer than three comma-separated parts is ignored.
                    if (notifyarr.Length > 2)
                    {
                        // Quotes are stripped by turning them into '~' and then deleting every
                        // '~', so a value like "\"12\"" becomes "12". Convert.ToInt32 below throws
                        // if anything non-numeric remains.
                        notifyarr[0] = notifyarr[0].Replace('"', '~');
                        notifyarr[0] = notifyarr[0].Replace("~", "");

                        notifyarr[1] = notifyarr[1].Replace('"', '~');
                        notifyarr[1] = notifyarr[1].Replace("~", "");

                        notifyarr[2] = notifyarr[2].Replace('"', '~');
                        notifyarr[2] = notifyarr[2].Replace("~", "");

                        Constants.NotificationCategoryId = Convert.ToInt32(notifyarr[1]);
                        Constants.NotificationCommunicationId = Convert.ToInt32(notifyarr[2]);

                        // If the logged-in account is a different student from the one in the
                        // notification, the login flags are cleared so the branch below logs in as
                        // the notified student.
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
                            // Finds the notified student's saved credentials by StudentId.
                            localuser = App.Database.Get_User_By_Id(Convert.ToInt32(notifyarr[0]));

                            if (localuser != null)
                            {
                                // The form is filled exactly as a manual login would need, because
                                // the call below reads these entries.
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
                                
                                // LoginButton is passed as sender because OnLoginButtonClicked
                                // casts the sender to SfButton to disable and re-enable it; the
                                // event args are not used.
                                OnLoginButtonClicked(LoginButton, null);
                            }
                            else
                            {
                                await DisplayAlert("Alert", "Student details not found", "OK");
                            }
                        }
                        else
                        {
                            // The notified student is already logged in: the form is hidden and
                            // the communications are refreshed. The category is then set from the
                            // notification and the app goes to the root page.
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
                                        // A failed refresh is reported, but the method still goes
                                        // on to open the category.
                                        await App.GeteCommunicationsWeb();
                                    }
                                    catch (Exception ex)
                                    {
                                        await DisplayAlert("Error", ex.Message, "OK");
                                    }

                                    Constants.CategoryId = Constants.NotificationCategoryId;
                                    Constants.CategoryTitle = Constants.GetCategoryTitle_By_Id(Constants.NotificationCategoryId);

                                    // Navigation stops here when the platform display settings
                                    // were never set.
                                    if (App.DisplaySettings == null)
                                    {
                                        await DisplayAlert("Error", "Display Settings not initialized", "OK");
                                        return;
                                    }

                                    // Every branch of this check ends in App.GoToRoot, whatever
                                    // the platform or Android major version.
                                    if (App.DisplaySettings.GetDevice() == "Android")
                                    {
                                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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

        /// <summary>
        /// The Completed handlers move focus from org code to user name to password, and the
        /// password's Completed submits the login.
        /// </summary>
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
            // LoginButton is passed so that the SfButton cast in OnLoginButtonClicked has a real
            // button to disable.
            OnLoginButtonClicked(LoginButton, e);
        }


        private async void OnLoginButtonClicked(object sender, EventArgs e)
        {
            messageLabel.Text = "";
            // Each required-field check compares with the empty string and stops with an alert
            // before the button is disabled.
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

            // A branch is required only when Constants.IsBranchSelect; SelectedIndex -1 means
            // nothing is picked.
            if (Constants.IsBranchSelect)
            {
                if (BranchPicker.SelectedIndex == -1)
                {
                    await DisplayAlert("", "Branch not entered.", "OK");
                    return;
                }
            }

            (sender as Syncfusion.XForms.Buttons.SfButton).IsEnabled = false;
            // From here on, each exit path is expected to hide the loading dialog and re-enable
            // the button; the failure branch at the end and the AlreadyRegistered branch do both.
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);

            string errorMessage = "";
            var IsLocal = false;
            var isValid = false;
            User user;
            string BranchId;
            // Offline, only the local database can vouch for the credentials, so success means a
            // matching saved user. IsLocal later skips every server call.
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
                // "0" is sent as the branch when branch selection is off or nothing is selected.
                BranchId = "0";

                if (Constants.IsBranchSelect)
                {
                    if (BranchPicker.SelectedValue != null)
                    {
                        BranchId = BranchPicker.SelectedValue.ToString();
                    }
                }

                // This local check does not decide the result: the server answer from IsLoginAsync
                // below replaces isValid either way.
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
                // With OTP login the third RestService argument carries
                // "BranchId:orgcode:token|platform|deviceinfo", for example "0:5:tok|Android|...".
                // Without OTP login it is just "0:5".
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

                // The server's answer alone sets isValid, whatever the local check found.
                user = await App.TodoManager.IsLoginAsync();
                if (user != null)
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                    // If the org code is not numeric, TryParse leaves schoolId at 0 and that is
                    // what is sent.
                    int.TryParse(orgcodeEntry.Text, out int schoolId);
                    // The server explains the failure, and its text ends up in messageLabel.
                    errorMessage = await App.TodoManager.GetLoginFailStatusAsync(schoolId, usernameEntry.Text, passwordEntry.Text, BranchId);
                }
            }
            if (isValid)
            {
                // The typed password is copied into Agency_Code and, only when Remember is on,
                // into Password. A user saved with Password "" is later filtered out of the
                // saved-user cards.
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
                // ECode is the field used later to prefill the user name from a saved user.
                user.ACode = usernameEntry.Text;
                user.ECode = usernameEntry.Text;
                Constants.UserInfo = user;
                // Students load categories through App.GeteCommunicationCategory online or from
                // the local database offline. Teachers and admins fetch them from the server
                // online, and a null list becomes an empty one.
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

                    // A student with none of the attendance, marks, fee, due or paid modules is
                    // marked as communication-only.
                    if (user.IsStudent && !user.IsAttendance && !user.IsMarks && !user.IsFee && !user.IsDue && !user.IsPaid)
                    {
                        Constants.UserInfo.IsCommunicationOnly = true;
                    }
                }
                // Online only: student device registration, a communications fetch for a clicked
                // notification, and saving the user locally.
                if (!IsLocal)
                {
                    if (user.IsStudent)
                    {
                        try
                        {
                            string token = DependencyService.Get<INotification>().GetToken();
                            if (token != null)
                            {
                                // The device key is the push token, a backtick, then the
                                // StudentId, for example "abc`12". Registration is attempted only
                                // when that key is not already stored.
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


                                    // When the server replied with "OTPSENT" followed by a code,
                                    // that code is appended to the device info after a "|".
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
                                    // The key is stored locally only when the reply contains
                                    // "Device registered"; otherwise the next login tries again.
                                    if (dttResult.Contains("Device registered"))
                                    {
                                        App.Database.Save_Device(new Models.DeviceInfo() { token = token + "`" + user.StudentId.ToString(), device = devName });
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Registration errors are shown, but the login still goes ahead.
                            await DisplayAlert("Error", ex.Message.ToString(), "OK");
                        }

                        // Communications for a clicked notification are fetched from the server
                        // only when GetNotificationInfo did not find the record locally.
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
                        // The saved record holds the Password chosen above, which decides whether
                        // this account appears among the saved-user cards.
                        App.Database.Save_User(user);
                    }
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                // The logged-in flags are set before the OTP check. The AlreadyRegistered branch
                // clears them again, while the OTPSENT branch returns with them still set.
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
                            // Numbers longer than 6 characters keep the first and last three
                            // digits: "0123456789" shows as "012XXXX789". Shorter numbers are
                            // shown in full.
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
                            // The method stops with the button disabled and the OTP controls
                            // visible; OnOTPButtonClicked carries on from here.
                            return;
                        }
                        else if (Constants.UserInfo.Categories.StartsWith("AlreadyRegistered"))
                        {
                            Application.Current.Properties["IsLoggedIn"] = false;
                            App.IsUserLoggedIn = false;
                            (sender as Syncfusion.XForms.Buttons.SfButton).IsEnabled = true;
                            // The server's text after the "AlreadyRegistered|" prefix is shown as
                            // the error.
                            await DisplayAlert("Error", Constants.UserInfo.Categories.Replace("AlreadyRegistered|", ""), "OK");
                            return;
                        }
                    }
                }
                // A clicked notification with a category opens that category from the root page
                // instead of the usual home navigation.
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
                            if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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
                    // The Android major version is the first dot-separated part, so "9.0" gives 9.
                    // Android 5 or later goes to GoToRoot or GoToRoot2 depending on
                    // Constants.IsMainLoad, while older Android and other platforms push
                    // HomePageNew.
                    if (App.DisplaySettings.GetDevice() == "Android")
                    {
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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
                // An offline failure means no local match, and the connection message replaces any
                // other text.
                if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    errorMessage = "Please check internet connection";
                }
                messageLabel.Text = errorMessage;
                // The password is cleared so the user must type it again, and the button and
                // loading dialog are reset.
                passwordEntry.Text = string.Empty;
                (sender as Syncfusion.XForms.Buttons.SfButton).IsEnabled = true;
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }
        /// <summary>
        /// Compares the typed code with the OTP stored during login, reports the confirmed code to
        /// the server when a push token exists, and then navigates the same way a login does. One
        /// difference: platforms other than Android go to GoToRoot here instead of pushing
        /// HomePageNew.
        /// </summary>
        private async void OnOTPButtonClicked(object sender, EventArgs e)
        {
            if (otpEntry.Text == "")
            {
                await DisplayAlert("", "OTP not entered.", "OK");
                return;
            }

            // The check is against the OTP field filled from the login reply; a mismatch stops
            // before anything is sent.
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
            // A clicked notification sets the category from its id before going to the root page.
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
                        if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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
                // Same Android version split as the login path: version 5 or later chooses between
                // GoToRoot and GoToRoot2 using Constants.IsMainLoad.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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
            // Device.OnPlatform picks the iOS store link, the Android store link built from
            // Constants.SchoolAndroidId, or an empty string on other platforms.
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
            // Skipping sign-in goes to the no-sign-in home. Android 5 or later and other platforms
            // use GoToRootNoSignIn, and older Android pushes HomePageNoSignInPage.
            if (App.DisplaySettings.GetDevice() == "Android")
            {
                if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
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

        /// <summary>
        /// Returns from the add-user form to the saved-user cards by hiding the same controls as
        /// FillUsers, and it swaps BackButton for NullButton. It does not check whether the list
        /// has any users.
        /// </summary>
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
            // Takes the first newly selected card. Choosing a saved user fills the credentials and
            // logs in straight away.
            var user = (e.AddedItems[0]) as User;
            if (user != null)
            {
                usernameEntry.Text = user.ECode;
                passwordEntry.Text = user.Password;
                // A branch is chosen only once FillBranches has given the picker a list.
                if (BranchList != null)
                {
                    BranchPicker.SelectedValue = user.CampusId;
                }
                OnLoginButtonClicked(LoginButton, null);
            }
        }

        /// <summary>
        /// Opens a blank form for a new account. For schools that are not direct the org code is
        /// reset to "5", and the branch field is shown only when branch selection is on. The
        /// organisation label and entry are not made visible here.
        /// </summary>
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

        /// <summary>
        /// When safe-area support is on, the spacer takes the height stored in AppSettings each
        /// time the page size changes.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        /// <summary>
        /// Rebuilds the saved-user cards after a change, using the same password filter and
        /// four-colour cycle as the constructor but without the SchoolOrgId 39 colours. When the
        /// list is empty it hides the cards but leaves AddUserButton as it was.
        /// </summary>
        public void FillUsers()
        {
            List<User> UsersList = App.Database.Get_Users();
            if (UsersList != null)
            {
                // Users with an empty password were saved with Remember off and are not shown.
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
            // The delete button sits inside a card, so its BindingContext is the User that card
            // displays.
            var user = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as User;
            if (user != null)
            {
                // Server and device-key cleanup run only when the local delete removed at least
                // one row.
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
    

        /// <summary>
        /// Builds one saved-user card: a gradient bound to the user's two colour properties behind
        /// a round 64-unit photo, with the name and class beside it. Used as the list's item
        /// template factory, so it runs once per card.
        /// </summary>
        private static object LoadStudentCardTemplate()
        {
            var gradientBrush = new SfLinearGradientBrush();

            // Offsets 0 and 1 run the gradient across the full card, from BackgroundGradientStart
            // to BackgroundGradientEnd on the bound item.
            var startStop = new SfGradientStop { Offset = 0 };
            startStop.SetBinding(SfGradientStop.ColorProperty, "BackgroundGradientStart");
            gradientBrush.GradientStops.Add(startStop);

            var endStop = new SfGradientStop { Offset = 1 };
            endStop.SetBinding(SfGradientStop.ColorProperty, "BackgroundGradientEnd");
            gradientBrush.GradientStops.Add(endStop);

            var gradientView = new SfGradientView { BackgroundBrush = gradientBrush };

            // Two auto-sized columns and rows: the photo fills column 0, and the name and class
            // sit in column 1.
            var detailsGrid = new Grid();
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var studentPhoto = new Image
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 64,
                WidthRequest = 64
            };
            studentPhoto.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");

            // Photos are cached for 14 days, so a changed image at the same PhotoPath may keep
            // showing the old copy until the cache expires.
            var photoSource = new UriImageSource
            {
                CacheValidity = TimeSpan.FromDays(14),
                CachingEnabled = true
            };
            photoSource.SetBinding(UriImageSource.UriProperty, "PhotoPath");
            studentPhoto.Source = photoSource;

            // A corner radius of 32 on a 64-unit photo, with no border or margin, clips the image
            // to a circle.
            var photoBorder = new SfBorder
            {
                Margin = new Thickness(0, 0, 0, 0),
                BorderWidth = 0,
                CornerRadius = new Thickness(32),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = studentPhoto
            };
            Grid.SetColumn(photoBorder, 0);
            Grid.SetRow(photoBorder, 0);
            // The photo spans both rows, so the name and class stack beside it in column 1.
            Grid.SetRowSpan(photoBorder, 2);
            detailsGrid.Children.Add(photoBorder);

            // The name uses size 12 and the class below it size 18.
            var nameLabel = CreateDetailLabel("StudentName", 12);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetRow(nameLabel, 0);
            detailsGrid.Children.Add(nameLabel);

            var classLabel = CreateDetailLabel("Class", 18);
            Grid.SetColumn(classLabel, 1);
            Grid.SetRow(classLabel, 1);
            detailsGrid.Children.Add(classLabel);

            var detailsStack = new StackLayout
            {
                Margin = new Thickness(10),
                Spacing = 5
            };
            detailsStack.Children.Add(detailsGrid);

            // The gradient view is added first so it sits behind the details in the same grid
            // cell.
            var contentGrid = new Grid();
            contentGrid.Children.Add(gradientView);
            contentGrid.Children.Add(detailsStack);

            // Rounded corners of 8 with no shadow; the gradient fills the card behind the details.
            var card = new SfCardView
            {
                CornerRadius = new Thickness(8),
                HasShadow = false,
                Content = contentGrid
            };

            // The card gets its own name scope so each templated copy can register "StudentPhoto"
            // without clashing with names on the page or in other cards.
            var nameScope = new NameScope();
            NameScope.SetNameScope(card, nameScope);
            ((INameScope)nameScope).RegisterName("StudentPhoto", studentPhoto);
            // StyleId is set only when empty, so an identifier already assigned elsewhere is kept.
            if (studentPhoto.StyleId == null)
                studentPhoto.StyleId = "StudentPhoto";

            return card;
        }

        /// <summary>
        /// Creates a label bound to the given property path. Android gets a line height of 1.25 and
        /// other platforms -1. Colour and font come from dynamic resources looked up by key, so
        /// they follow the app's resources at runtime.
        /// </summary>
        private static Label CreateDetailLabel(string textPath, double fontSize)
        {
            var label = new Label
            {
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1,
                FontSize = fontSize
            };
            label.SetDynamicResource(Label.TextColorProperty, "Gray-White");
            label.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-SemiBold");
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }
    }
}
