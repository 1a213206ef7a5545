using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Syncfusion.XForms.ComboBox;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveClassSchedulePage : ContentPage
    {
        int SubjectId;

        List<ClassIds> ClassList;
        List<ClassIds> SectionList;
        IEnumerable<BranchBO> BranchList;

        public LiveClassSchedulePage()
        {
            InitializeComponent();
            if(Constants.UserInfo.IsStudent)
            {
                // CategoryNo is resolved before the list loads so later screens use the number
                // matching CategoryId.
                Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
                AddButton.IsVisible = false;
                GetLiveList("N");
            }
            else
            {
                BranchBorder.IsVisible = true;
                // Teachers' lookups are async void and start together, so they may finish in any
                // order. GetSectionList returns at once while no branch is selected.
                // BranchPicker_SelectionChanged calls it again once one is.
                GetSectionList();
                FillBranches();
                GetClassList();
                SectionBorder.IsVisible = true;
                ClassBorder.IsVisible = true;
            }

            TitleLabel.Text = "Schedule Live Classes";
            Title = "Schedule Live Classes";

            // Items are grouped by the date part of tdate, so sessions on the same day share one
            // header whatever their time.
            PendingListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    var item1 = (obj1 as eCommunications);
                    return item1.tdate.Date;
                },
            });

            CompletedListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    var item1 = (obj1 as eCommunications);
                    return item1.tdate.Date;
                },
            });
        }
        private async void GetLiveList(string Status)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            Constants.IsFirst = false;
            int ClassId = Constants.UserInfo.ClassId;
            int SectionId = Constants.UserInfo.LFourId;
            int CampusId = Constants.UserInfo.CampusId;
            if (!Constants.UserInfo.IsStudent)
            {
                // Convert.ToInt32 of a null SelectedValue gives 0, so an empty picker sends 0
                // instead of throwing.
                CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                ClassId = Convert.ToInt32(StatePicker.SelectedValue);
                SectionId = Convert.ToInt32(SectionPicker.SelectedValue);
            }

            List<eCommunications> scheduleList = await App.TodoManager.GetLiveScheduleListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId, CampusId, ClassId, SectionId, Status);
            if (scheduleList == null)
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                await DisplayAlert("Not Connected", "Schedules not loaded, Please check internet connection", "OK");
                return;
            }
            List<eCommunications> ScheduleListView = new List<eCommunications>();
            foreach (eCommunications Item in scheduleList)
            {
                eCommunications eItem = new eCommunications();
                eItem.communication_id = Item.communication_id;
                eItem.emp_id = Item.emp_id;
                // Fields are remapped for display, not copied one to one. The server's title
                // becomes the description, and the heading comes from fileName for students or
                // content_url for teachers.
                if(Constants.UserInfo.IsStudent)
                {
                    eItem.title = Item.fileName;
                }
                else
                {
                    eItem.title = Item.content_url;
                }
                eItem.tdate = Item.tdate;
                eItem.description = Item.title;
                eItem.message_Id = Item.message_Id;
                eItem.content_url = Item.content_url;
                eItem.content_url_local = Item.content_url_local;
                eItem.content_ext = Item.content_ext;
                eItem.content_thumb_url = Item.content_thumb_url;
                eItem.IsVisible = false;
                eItem.isDownload = "";
                eItem.EnableButton = false;
                // fileName is overwritten with a fixed string, so after mapping it no longer holds
                // the server value.
                eItem.fileName = "#f54e5e";
                // Completed sessions get a fixed label; the live, start and time checks below only
                // apply to pending ("N") loads.
                if (Status == "C")
                {
                    eItem.remarks1 = "COMPLETED";
                }
                else
                {
                    if (Constants.UserInfo.IsStudent)
                    {
                        // A non-empty message_Id marks the session as live. StatusButton_Clicked
                        // opens it as a URI, so it is expected to hold the join link.
                        if (eItem.message_Id != "")
                        {
                            eItem.remarks1 = "LIVE";
                        }
                        else
                        {
                            // The comparison is against local device time. A session whose time
                            // has passed and has no link yet shows "NOT STARTED" instead of
                            // "SCHEDULE".
                            if (eItem.tdate >= DateTime.Now)
                            {
                                eItem.remarks1 = "SCHEDULE";
                            }
                            else
                            {
                                eItem.remarks1 = "NOT STARTED";
                            }
                        }
                    }
                    else
                    {
                        if (eItem.message_Id != "")
                        {
                            eItem.remarks1 = "LIVE";
                            // Only teachers reach this branch. A live session gets the stop
                            // control unless content_thumb_url is "Live", which
                            // StatusButton_Clicked opens in the app instead.
                            if (eItem.content_thumb_url != "Live" && !Constants.UserInfo.IsStudent)
                            {
                                eItem.IsVisible = true;
                                eItem.isDownload = "STOP";
                                eItem.EnableButton = true;
                            }
                        }
                        else
                        {
                            if (eItem.tdate >= DateTime.Now)
                            {
                                eItem.remarks1 = "START";
                            }
                            else
                            {
                                eItem.remarks1 = "NOT STARTED";
                            }
                        }
                    }
                }
                eItem.remarks2 = "#f54e5e";
                eItem.remarks3 = "#e83f94";
                ScheduleListView.Add(eItem);
            }
            if (ScheduleListView == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                // Both tabs' views are given the same list, whichever status was requested. The
                // selected tab decides which status is loaded.
                PendingListView.ItemsSource = ScheduleListView;
                CompletedListView.ItemsSource = ScheduleListView;
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }
        private async void FillBranches()
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            BranchList = await App.TodoManager.GetBranchListAsync(Constants.SchoolOrgId);
            if (BranchList != null)
            {
                App.Database.Save_Branches(BranchList);
            }
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if(BranchList == null)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
            }
            else if(BranchList.Count() == 0)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
            }
            else
            {
                // UserInfo.Class is read as a comma-separated list of branch ids. Only branches
                // whose BranchId appears in it are offered. The unfiltered list is still saved to
                // the database above.
                List<string> categoryList = Constants.UserInfo.Class.Split(',').ToList();

                List<SfComboBoxItem> comboList = new List<SfComboBoxItem>();
                List<BranchBO> itemList = new List<BranchBO>();
                foreach (BranchBO ScheduleEventListItem in BranchList)
                {
                    if (categoryList.Contains(ScheduleEventListItem.BranchId.ToString()))
                    {
                        comboList.Add(new SfComboBoxItem { Text = ScheduleEventListItem.BranchName, Value = "" });
                        itemList.Add(new BranchBO { BranchId = ScheduleEventListItem.BranchId, BranchName = ScheduleEventListItem.BranchName });
                    }
                }
                BranchPicker.DataSource = itemList;
                if (itemList.Count() > 0)
                {
                    // With a single allowed branch the picker is hidden, but a value is still
                    // selected so the other handlers get a campus id.
                    if (itemList.Count() == 1)
                    {
                        BranchBorder.IsVisible = false;
                    }
                    BranchPicker.SelectedValue = Constants.UserInfo.CampusId;
                }
            }
        }
        private async void GetClassList()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // Classes are fetched for the user's own CampusId, not the branch chosen in
            // BranchPicker.
            ClassList = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            if (ClassList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                string classIdss = "";
                int ClassIdss = 0;
                List<SfComboBoxItem> comboList = new List<SfComboBoxItem>();
                foreach (ClassIds ClassListItem in ClassList)
                {
                    comboList.Add(new SfComboBoxItem { Text = ClassListItem.LThree, Value = "" });
                    if (classIdss == "")
                    {
                        classIdss = ClassListItem.LThree;
                    }
                    // Keeps the first non-zero cls_id. With classes 5 and 8 it holds 5, so class 5
                    // ends up selected even after the "Choose Class" watermark is set.
                    if (ClassIdss == 0)
                    {
                        ClassIdss = ClassListItem.cls_id;
                    }
                }
                StatePicker.DataSource = ClassList;
                if (comboList.Count == 1)
                {
                    StatePicker.SelectedValue = ClassIdss;
                }
                else
                {
                    StatePicker.SelectedValue = null;
                    StatePicker.SelectedIndex = -1;
                    StatePicker.Watermark = "Choose Class";
                    StatePicker.Text = "Choose Class";
                    StatePicker.SelectedValue = ClassIdss;
                }
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }
        private async void GetSectionList()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            int CampusId = Constants.UserInfo.CampusId;
            if (!Constants.UserInfo.IsStudent)
            {
                if (BranchPicker.SelectedIndex == -1)
                {
                    return;
                }
                CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            SectionList = await App.TodoManager.GetClassSectionAsync(Constants.UserInfo.SchoolId, 0, CampusId, Constants.UserInfo.SessionId);
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            // Rebuilds the section picker for a class already chosen, since the sections just
            // loaded may belong to a new branch. The handler ignores its arguments, so passing
            // null is accepted.
            if (StatePicker.SelectedIndex >= 0)
            {
                StatePicker_SelectionChanged(null, null);
            }
        }
        private async void SectionPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            GetLiveList("N");
        }
        private async void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (SectionList!=null)
            {
                string classIdss = "";
                int SectionIdss = 0;
                List<SfComboBoxItem> comboList = new List<SfComboBoxItem>();
                foreach (ClassIds ClassListItem in SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)))
                {
                    comboList.Add(new SfComboBoxItem { Text = ClassListItem.LThree, Value = "" });
                    if (classIdss == "")
                    {
                        classIdss = ClassListItem.LThree;
                    }
                    if (SectionIdss == 0)
                    {
                        SectionIdss = ClassListItem.cls_id;
                    }
                }

                // The "All" entry (LthreeID 0) is appended after counting, so comboList.Count only
                // counts real sections for the selected class.
                List<ClassIds> newCList = SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)).ToList();
                newCList.Add(new ClassIds() { LthreeID = 0, LThree = "All" });

                SectionPicker.DataSource = newCList;
                if (comboList.Count == 1)
                {
                    SectionPicker.SelectedValue = SectionIdss;
                }
                else
                {
                    SectionPicker.SelectedValue = null;
                    SectionPicker.SelectedIndex = -1;
                    SectionPicker.Watermark = "Choose Section";
                    SectionPicker.Text = "Choose Section";


                    SectionPicker.SelectedValue = SectionIdss;
                }
            }

        }
        private async void ChapterButton_OnClicked(System.Object sender, System.EventArgs e)
        {
            eCommunications_Trans HWRecord = (sender as SfButton).BindingContext as eCommunications_Trans;
            if (HWRecord != null)
            {
                Device.OpenUri(new Uri(HWRecord.content_url));
            }
        }
        private async void StatusButton_Clicked(System.Object sender, System.EventArgs e)
        {
            eCommunications HWRecord = (sender as SfButton).BindingContext as eCommunications;
            if (HWRecord != null)
            {
                if (HWRecord.remarks1 == "LIVE" | HWRecord.remarks1 == "SCHEDULE")
                {
                    // "Live" and "Record" sessions open in the in-app page. Any other session
                    // records the start on the server and then opens message_Id in the external
                    // browser.
                    if (HWRecord.content_thumb_url == "Live" || HWRecord.content_thumb_url == "Record")
                    {
                        Navigation.PushAsync(new LiveClassPage(HWRecord));
                    }
                    else
                    {
                        await App.TodoManager.LiveScheduleStudentStartAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, Constants.LiveClassScheduleId, Constants.UserInfo.ClassId, Constants.UserInfo.LFourId, "");
                        Device.OpenUri(new Uri(HWRecord.message_Id));
                    }
                }
                else if (!Constants.UserInfo.IsStudent)
                {
                    LiveStartPage LivePage = new LiveStartPage(HWRecord);
                    LivePage.Disappearing += _youtubePopup_Disappearing;
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(LivePage, true);
                }
            }
        }

        private void _youtubePopup_Disappearing(object sender, EventArgs e)
        {
            // The flag is cleared before reloading so that ContentPage_Appearing, which checks the
            // same flag, does not trigger a second load. The reload always fetches pending
            // sessions.
            if(Constants.IsLiveSave)
            {
                Constants.IsLiveSave = false;
                GetLiveList("N");
            }
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            if(Constants.IsLiveSave)
            {
                Constants.IsLiveSave = false;
                GetLiveList("N");
            }
        }

        private void tabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
            // Tab 0 shows pending ("N") sessions; any other tab shows completed ("C") ones.
            if (e.Index == 0)
            {
                GetLiveList("N");
            }
            else
            {
                GetLiveList("C");
            }
        }

        private async void StopButton_Clicked(System.Object sender, System.EventArgs e)
        {
            eCommunications HWRecord = (sender as SfButton).BindingContext as eCommunications;
            if (HWRecord != null)
            {
                if (!Constants.UserInfo.IsStudent)
                {
                    int CampusId = Constants.UserInfo.CampusId;
                    // For teachers the selected branch always replaces the user's own campus.
                    CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                    // Stops only when "Stop Now" is chosen; "Cancel" or dismissing the sheet
                    // returns any other value.
                    if (await DisplayActionSheet("Are you sure you want to stop live class.", "Cancel", null, "Stop Now") == "Stop Now")
                    {
                        // The record's schedule id, link and channel are stored in Constants
                        // before the stop call, which reads the schedule and channel ids from
                        // there.
                        Constants.LiveClassScheduleId = HWRecord.communication_id;
                        Constants.LiveClassUrl = HWRecord.message_Id;
                        Constants.LiveChannelId = HWRecord.comm_trans_id;
                        Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
                        await App.TodoManager.LiveClassStopAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, CampusId, Constants.LiveClassScheduleId, Constants.LiveChannelId, "");
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        GetLiveList("N");
                    }
                }
            }
        }

        private async void EditButton_Clicked(System.Object sender, System.EventArgs e)
        {
            eCommunications HWRecord = (sender as SfButton).BindingContext as eCommunications;
            if (HWRecord != null)
            {
                if (!Constants.UserInfo.IsStudent)
                {
                    int CampusId = Constants.UserInfo.CampusId;
                    int ClassId = 0;
                    int SectionId = 0;
                    if (!Constants.UserInfo.IsStudent)
                    {
                        CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                        // Class and section must both be chosen before the form opens.
                        // SelectedIndex -1 means nothing is selected.
                        if (StatePicker.SelectedIndex >= 0)
                        {
                            ClassId = Convert.ToInt32(StatePicker.SelectedValue);
                        }
                        else
                        {
                            await DisplayAlert("Error", "Class not selected", "OK");
                            return;
                        }
                        if (SectionPicker.SelectedIndex >= 0)
                        {
                            SectionId = Convert.ToInt32(SectionPicker.SelectedValue);
                        }
                        else
                        {
                            await DisplayAlert("Error", "Section not selected", "OK");
                            return;
                        }

                        // The record's emp_id is passed on, so an edit keeps the session's
                        // original employee. A new session uses the current user's StudentId
                        // instead.
                        LiveScheduleAddPage schedulePage = new LiveScheduleAddPage(HWRecord, CampusId, ClassId, SectionId, HWRecord.emp_id);
                        schedulePage.Disappearing += _youtubePopup_Disappearing;
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(schedulePage, true);
                    }
                }
            }
        }

        private async void AddButtonPressed(System.Object sender, System.EventArgs e)
        {
            int CampusId = Constants.UserInfo.CampusId;
            int ClassId = 0;
            int SectionId = 0;
            // Students never get past this check, and their AddButton is hidden in the
            // constructor.
            if (!Constants.UserInfo.IsStudent)
            {
                CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                if (StatePicker.SelectedIndex >= 0)
                {
                    ClassId = Convert.ToInt32(StatePicker.SelectedValue);
                }
                else
                {
                    await DisplayAlert("Error", "Class not selected", "OK");
                    return;
                }
                if (SectionPicker.SelectedIndex >= 0)
                {
                    SectionId = Convert.ToInt32(SectionPicker.SelectedValue);
                }
                else
                {
                    await DisplayAlert("Error", "Section not selected", "OK");
                    return;
                }

                LiveScheduleAddPage schedulePage = new LiveScheduleAddPage(null, CampusId, ClassId, SectionId, Constants.UserInfo.StudentId);
                schedulePage.Disappearing += _youtubePopup_Disappearing;
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(schedulePage, true);
            }
        }

        void ContentPage_SizeChanged(System.Object sender, System.EventArgs e)
        {
            // Sizes the spacer to the safe-area height only when the app settings enable it;
            // otherwise its height is left as is.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private void BranchPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            GetSectionList();
        }
    }
}
