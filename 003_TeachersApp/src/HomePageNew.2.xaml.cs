using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class HomePageNew : ContentPage
    {
        #region Private Method
        async void GetTodayCollection(DateTime FromDate, DateTime ToDate)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            var feecollectedbo = await App.TodoManager.GetManagementFeeCollListAsync(
                FromDate.ToString("yyyy/MM/dd"),
                ToDate.ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if (feecollectedbo != null)
            {
                var Item = new eCommunications();
                Item.fileName = "Today Fee Collection - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                // Derived from the receipt count: 3 receipts give 60.
                Item.campusId = feecollectedbo.PaidList.Count * 20;
                foreach (var _item in feecollectedbo.PaidList)
                {
                    Item.Attachments.Add(new eCommunications_Trans() { fileName = _item.ReceiptNo, content_type = _item.Amount.ToString() });
                }
                // Recomputed after the loop. One attachment is added per receipt, so both numbers
                // match, e.g. "Today Fee Collection - 3,3".
                Item.fileName = "Today Fee Collection - " + feecollectedbo.PaidList.Count.ToString() + "," + Item.Attachments.Count.ToString();
                HomeWorkList.Add(Item);
            }
        }
        async void GetTodayStoreCollection(DateTime FromDate, DateTime ToDate)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            var feecollectedbo = await App.TodoManager.GetManagementStoreCollListAsync(
                FromDate.ToString("yyyy/MM/dd"),
                ToDate.ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if (feecollectedbo != null)
            {
                var Item = new eCommunications();
                Item.fileName = "Today Store Collection - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                HomeWorkList.Add(Item);
            }
        }
        async void GetDueCollection()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            var feecollectedbo = await App.TodoManager.GetManagementFeeDueListAsync(
                DateTime.Now.AddDays(-4).ToString("yyyy/MM/dd"),
                DateTime.Now.AddDays(-4).ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            // PaidList is checked here as well as the result, so a response without a list adds no
            // tile.
            if ((feecollectedbo != null) && (feecollectedbo.PaidList != null))
            {
                var Item = new eCommunications();
                Item.fileName = "As on Date Dues - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                HomeWorkList.Add(Item);
            }
        }
        #endregion

       
        #region New Tiles
       
        async void UpdateVersion()
        {
            // No update prompt while a re-login is in progress.
            if (App.IsReLogin)
                return;

            var PlayStoreVer = DependencyService.Get<IDisplaySettings>().PlayStoreVersion();
            var AppVer = DependencyService.Get<IDisplaySettings>().GetAppVersion();
          
            // Zero or less on either side is treated as unknown and skips the prompt. Any mismatch
            // triggers it, whether the store version is higher or lower.
            if ((PlayStoreVer > 0) && (Convert.ToDouble(AppVer) > 0) && (PlayStoreVer != Convert.ToDouble(AppVer)))
            {
                // Failures from the action sheet or the store launch are swallowed, so the home
                // page keeps working.
                try
                {
                    if (await DisplayActionSheet
                        ("A new version of " + Constants.SchoolName + " is available.", "Cancel",
                                null, "Update Now") == "Update Now")
                    {
                        string url = "";
                        // The store link is picked by platform. Every platform other than iOS gets
                        // the Play Store page for Constants.SchoolAndroidId.
                        if (Device.RuntimePlatform == Device.iOS)
                            url = "https://itunes.apple.com/ca/app/idYOUR_APP_STORE_ID?mt=8";
                        else
                            url = "https://play.google.com/store/apps/details?id=" + Constants.SchoolAndroidId;
                        await Xamarin.Essentials.Launcher.OpenAsync(new Uri(url));
                    }
                }
                catch (Exception)
                {
                }
            }
        }
       
        #endregion
        #region New Tiles
        /// <summary>
        /// Lays out one tile button and advances the ref cursor. With more than 8 tiles the columns
        /// cycle 0, 2, 4 (three per row); otherwise 0, 2 (two per row). For 9 tiles starting at
        /// column 0, row 0: (0,0), (2,0), (4,0), then the fourth tile goes to row 2, or row 3 on
        /// iOS.
        /// </summary>
        void AddButton(Grid ControlsGrid, Button button, ref int Buttons, ref int RowNo, ref int CNo)
        {
            ControlsGrid.Children.Add(button, CNo, RowNo);
            if (App.DisplaySettings.GetDevice() == "iOS")
            {
                // On iOS with more than 8 tiles the caption moves to a small label in the row
                // under the button, so each tile takes two grid rows there.
                if(NoofButtons > 8)
                {
                    Label lbl = new Label();
                    lbl.Text = button.Text;
                    lbl.FontSize = 10;
                    lbl.HorizontalOptions = LayoutOptions.Center;
                    lbl.HorizontalTextAlignment = TextAlignment.Center;
                    // Cleared so the caption is not shown twice, once on the button and once in
                    // the label below.
                    button.Text = "";
                    ControlsGrid.Children.Add(lbl, CNo, RowNo+1);
                }
               
                
            }
            Buttons ++;
            if (NoofButtons > 8)
            {
                // Any column other than 0 or 2 falls back to 0, so the cycle recovers from an
                // unexpected starting column.
                if (CNo == 0)
                    CNo = 2;
                else if (CNo == 2)
                    CNo = 4;
                else
                    CNo = 0;
                // Buttons counts tiles in the current row and is reset to 0 whenever the row
                // advances.
                if (Buttons == 3)
                {
                    RowNo += 2;
                    Buttons = 0;
                    // The extra row leaves room for the caption labels added under iOS buttons.
                    if (App.DisplaySettings.GetDevice() == "iOS")
                        RowNo += 1;
                }
            }
            else
            {
                if (CNo == 0)
                    CNo = 2;
                else
                    CNo = 0;
                if (Buttons == 2)
                {
                    RowNo += 2;
                    Buttons = 0;
                }
            }
        }

        /// <summary>
        /// Same placement rules as the Button overload, but no caption label is added, even on iOS.
        /// </summary>
        void AddButton(Grid ControlsGrid, Grid button, ref int Buttons, ref int RowNo, ref int CNo)
        {
            ControlsGrid.Children.Add(button, CNo, RowNo);
            Buttons++;
            if (NoofButtons > 8)
            {
                if (CNo == 0)
                    CNo = 2;
                else if (CNo == 2)
                    CNo = 4;
                else
                    CNo = 0;
                if (Buttons == 3)
                {
                    RowNo += 2;
                    Buttons = 0;
                    if (App.DisplaySettings.GetDevice() == "iOS")
                        RowNo += 1;
                }
            }
            else
            {
                if (CNo == 0)
                    CNo = 2;
                else
                    CNo = 0;
                if (Buttons == 2)
                {
                    RowNo += 2;
                    Buttons = 0;
                }
            }
        }
        #endregion 
       
        async void getGPS_Device()
        {
            var ResponceFromServer = await App.TodoManager.GetGPSDeviceIdNewAsync(
                         Constants.UserInfo.SchoolId,
                         Constants.UserInfo.StudentId,
                         Constants.UserInfo.CampusId,
                         Constants.UserInfo.ECode,
                         Constants.UserInfo.Password,
                         "");
            // Quotes become spaces and are trimmed away, so a quoted reply such as "12" becomes
            // 12.
            ResponceFromServer = ResponceFromServer.Replace('"', ' ').Trim();
            // A reply of the form "id|ReLogin" keeps only the id part. It also clears the saved
            // password and stores the user again.
            if (ResponceFromServer.Contains("|"))
            {
                String[] splitResponceFromServer = ResponceFromServer.Split('|');
                ResponceFromServer = splitResponceFromServer[0];
                // Index 1 always exists here, because the reply contains '|'.
                if (splitResponceFromServer[1] == "ReLogin")
                {
                    Constants.UserInfo.Password = "";
                    App.Database.Save_User(Constants.UserInfo);
                }
            }
            Constants.GPS_Device_Id = ResponceFromServer;
            // An empty device id means no bus to track, so the GPS tile is disabled.
            if (Constants.GPS_Device_Id == "")
            {
                GPSButton.IsEnabled = false;
            }
        }
        void getbal()
        {

        }
        #region OnClick
        void OnSignOutButtonClicked(object sender, EventArgs e)
        {
            // Both the stored property and the in-memory flag are cleared before leaving, so
            // neither one still reads as logged in.
            Application.Current.Properties["IsLoggedIn"] = false;
            App.IsUserLoggedIn = false;
            App.GoToLogin();
        }
        void OnAttendanceButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new Attendance1PageNew());
            }
            else
            {
                Navigation.PushAsync(new StudentAttendancePage());
            }
        }
        void OnExamsButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new MarksEntryExamsPage());
            }
            else
            {
                Navigation.PushAsync(new StudentsExamsPage());
            }
        }
        void OnHWEntryButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HomeWorkClassPage());
        }
        void OnSMSButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HomeWorkClassPage());
        }
        void OnSettingsButtonClicked(object sender, EventArgs e)
        {
            Constants.IsTwoWayCommunication = true;
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        void OnCreditLimitButtonClicked(object sender, EventArgs e)
        {
            
        }
        void HWViewButton_Clicked(object sender, EventArgs e)
        {
            Constants.NotApprove = false;
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        void PhotoGalleryButton_Clicked(object sender, EventArgs e)
        {
        }
        void VideoGalleryButton_Clicked(object sender, EventArgs e)
        {
        }

        void OnFeePaidButtonClicked(object sender, EventArgs e)
        {
            // Admin is checked before the organisation id, so an admin in organisation 49 still
            // gets the admin page.
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminFeeCollectedPage());
            }else if (Constants.SchoolOrgId == 49)
            {
                // Set before WebPreviewPage is constructed, so the value is already in place when
                // the page is created.
                Constants.NoSignInPage = "OnlineClasses";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentFeePaidPage());
            }
        }
        void OnFeeDueButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminFeeDuePage());
            }
            else if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "CurrentAffairs";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentFeeDuePage());
            }
        }
        void OnProfileButtonClicked(object sender, EventArgs e)
        {
            Constants.IsAdminResults = false;
            Navigation.PushAsync(new CommApproveClassPage());
        }
        void OnLearnButtonClicked(object sender, EventArgs e)
        {
            // Checks run in order: admin, then organisation 39, then the default Learn subjects
            // page.
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new Attendance1PageNew());
                return;
            }
            if (Constants.SchoolOrgId == 39)
            {
                Navigation.PushAsync(new OnlineTestPage());
                return;
            }
            // The category id and title are set before the page is created.
            Constants.CategoryId = Constants.GetCategoryId(108);
            Constants.CategoryTitle = Constants.GetCategoryTitle(108, "Learn");
            Navigation.PushAsync(new LearnSubjectsPage());
        }
        void OnLiveClassButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Constants.IsAdminResults = true;
                Navigation.PushAsync(new CommApproveClassPage());
            }
            else
            {
                Navigation.PushAsync(new LiveClassSchedulePage());
            }
        }
       
        void OnCommunicationButtonClicked(object sender, EventArgs e)
        {
            // Organisation 69 goes straight to online tests and skips the homework category setup.
            if(Constants.SchoolOrgId == 69)
            {
                Navigation.PushAsync(new OnlineTestPage());
                return;
            }
            Constants.CategoryId = Constants.GetCategoryId(101);
            Constants.CategoryTitle = Constants.GetCategoryTitle(101, "Home Work");
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new CommunicationViewHWPage());
            }
            else
            {
                Navigation.PushAsync(new CommunicationViewHWPage());
            }
        }
        void OnGPSButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new StaffBusPagePage());
            }
            else
            {
                Navigation.PushAsync(new StudentBusPage());
            }
        }
        void OnPayButtonClicked(object sender, EventArgs e)
        {
            // Users who are neither admin nor student get no navigation from this tile.
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminStoreCollectedPage());
            }
            else if (Constants.UserInfo.IsStudent)
            {
                Navigation.PushAsync(new StudentOnlinePayPage());
            }
        }
        void EventsButton_Clicked(object sender, EventArgs e)
        {
            Constants.CategoryId = Constants.GetCategoryId(102);
            Constants.CategoryTitle = Constants.GetCategoryTitle(102, "Events");
            if (Constants.UserInfo.IsStudent)
            {
                Navigation.PushAsync(new CommunicationViewPageNew());
            }
            else
            {
                Navigation.PushAsync(new CommunicationViewPageNew());
            }
        }
        void MessagesButton_Clicked(object sender, EventArgs e)
        {
            Constants.CategoryId = Constants.GetCategoryId(103);
            Constants.CategoryTitle = Constants.GetCategoryTitle(103, "Messages");
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        void ApplyLeaveButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new LeaveApprovePage());
            }
            else
            {
                Navigation.PushAsync(new StudentApplyLeavePage());
            }
        }
        void ExamScheduleButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "Schedule";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentExamSchedulePage());
            }
        }
        void ClassTimeTableButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "TimeTable";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentTimeTablePage());
            }
        }
        void SchoolCalendarButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new StudentCalendarPage());
        }
        void BackButtonPressed(object sender, EventArgs e)
        {

        }
        #endregion

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            // Reapplied on every size change, so the spacer keeps the safe-area height after
            // rotation.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }

        async void BranchPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // While offline, the new selection is not copied to CampusId.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            // -1 means nothing is selected, and CampusId keeps its previous value.
            if (BranchPicker.SelectedIndex == -1)
                return;
            Constants.UserInfo.CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
        }

        void DashBoardListView_QueryItemSize(object sender, Syncfusion.ListView.XForms.QueryItemSizeEventArgs e)
        {
            // Every dashboard row gets a fixed height of 20.
            e.ItemSize = 20;
            // Handled must be true for the ListView to use ItemSize instead of measuring the row.
            e.Handled = true;
        }
    }
}
