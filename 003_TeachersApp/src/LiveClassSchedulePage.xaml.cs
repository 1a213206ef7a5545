/*
 * Shows scheduled and completed live classes and lets staff add, edit, start and stop them, while
 * students join them. Students load their pending list at once from their own class, section and
 * campus, while staff first fill branch, class and section pickers whose chosen values then drive
 * each list request. GetLiveList turns each server record into a display item whose status text,
 * button flags and colour strings are bound by the row template. Popups that add, edit or start a
 * class set Constants.IsLiveSave, and the page's Appearing and popup Disappearing handlers check
 * and clear that flag before reloading the pending list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Graphics;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveClassSchedulePage : ContentPage
    {
        int SubjectId;

        /// <summary>
        /// Classes returned by GetClassList for the user's campus; this same list becomes the
        /// StatePicker data source.
        /// </summary>
        List<ClassIds> ClassList;
        /// <summary>
        /// Every section of the chosen campus and session for all classes;
        /// StatePicker_SelectionChanged filters it by the selected class to fill SectionPicker.
        /// </summary>
        List<ClassIds> SectionList;
        /// <summary>
        /// Full branch list from the server, kept before FillBranches filters it down to the user's
        /// branches.
        /// </summary>
        IEnumerable<BranchBO> BranchList;

        /// <summary>
        /// Students skip all pickers and load pending classes straight from their profile. Staff
        /// get the three pickers and three async void loaders, which run without the constructor
        /// waiting for them. GetSectionList returns early while no branch is selected, and
        /// BranchPicker_SelectionChanged calls it again when the branch changes.
        /// </summary>
        public LiveClassSchedulePage()
        {
            InitializeComponent();
            if(Constants.UserInfo.IsStudent)
            {
                // The category number is resolved from the stored category id for students before
                // their first list request.
                Constants.CategoryNo = Constants.GetCategoryNo_By_Id(Constants.CategoryId);
                AddButton.IsVisible = false;
                GetLiveList("N");
            }
            else
            {
                BranchBorder.IsVisible = true;
                GetSectionList();
                FillBranches();
                GetClassList();
                SectionBorder.IsVisible = true;
                ClassBorder.IsVisible = true;
            }

            TitleLabel.Text = "Schedule Live Classes";
            Title = "Schedule Live Classes";

            // Groups pending items by the calendar date of tdate, so two classes on the same day
            // but at different times share one group header; "Time" is only the descriptor's
            // property name.
            PendingListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "Time",
                KeySelector = (object obj1) =>
                {
                    var item1 = (obj1 as eCommunications);
                    return item1.tdate.Date;
                },
            });

            // Same date grouping as the pending list, because both list views receive the same
            // item list.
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
        /// <summary>
        /// Loads schedules for status "N" (pending) or "C" (completed) and builds display items
        /// whose status text and buttons depend on the user role and the current time. Both list
        /// views get the same result, so the tab handler decides what is shown by which status it
        /// requests.
        /// </summary>
        private async void GetLiveList(string Status)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // Clears the shared first-load flag in Constants whenever a list is requested.
            Constants.IsFirst = false;
            int ClassId = Constants.UserInfo.ClassId;
            int SectionId = Constants.UserInfo.LFourId;
            int CampusId = Constants.UserInfo.CampusId;
            // Staff override the profile ids with the picker selections; Convert.ToInt32 turns a
            // null SelectedValue into 0, so an unselected picker sends 0.
            if (!Constants.UserInfo.IsStudent)
            {
                CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                ClassId = Convert.ToInt32(StatePicker.SelectedValue);
                SectionId = Convert.ToInt32(SectionPicker.SelectedValue);
            }

            List<eCommunications> scheduleList = await App.TodoManager.GetLiveScheduleListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.CategoryId, CampusId, ClassId, SectionId, Status);
            // A null result is treated as a failed request; the loading mask is hidden before the
            // alert so the alert is not covered.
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
                // Students see the record's fileName as the title and staff see content_url; the
                // server's title becomes the description line instead.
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
                // Stop-button flags start off and are switched on only for a staff member's live
                // class below.
                eItem.IsVisible = false;
                eItem.isDownload = "";
                eItem.EnableButton = false;
                // fileName is reused from here on as a hex colour string, which the row template
                // binds to the frame outline.
                eItem.fileName = "#f54e5e";
                // Completed requests label every item COMPLETED, whatever its time or link.
                if (Status == "C")
                {
                    eItem.remarks1 = "COMPLETED";
                }
                else
                {
                    if (Constants.UserInfo.IsStudent)
                    {
                        // A non-empty message_Id means the class already has a join link, so it is
                        // shown as LIVE. Otherwise the start time decides: a class at 10:00 viewed
                        // at 09:30 reads SCHEDULE, and viewed at 10:05 it reads NOT STARTED.
                        if (eItem.message_Id != "")
                        {
                            eItem.remarks1 = "LIVE";
                        }
                        else
                        {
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
                            // A live class whose content_thumb_url is anything but "Live" gets a
                            // visible, enabled STOP button for staff.
                            if (eItem.content_thumb_url != "Live" && !Constants.UserInfo.IsStudent)
                            {
                                eItem.IsVisible = true;
                                eItem.isDownload = "STOP";
                                eItem.EnableButton = true;
                            }
                        }
                        else
                        {
                            // Staff see START for classes whose start time is now or later;
                            // earlier unstarted classes show NOT STARTED, which
                            // StatusButton_Clicked still routes to the start popup.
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
                // These two hex colours feed the start and end gradient stops of the status button
                // in the row template.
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
                PendingListView.ItemsSource = ScheduleListView;
                CompletedListView.ItemsSource = ScheduleListView;
            }

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Loads the branch list, caches it in the local database, and fills BranchPicker with only
        /// the branches listed in the user's profile. A null or empty server result produces the
        /// same alert. The loading mask is hidden before any alert.
        /// </summary>
        private async void FillBranches()
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            BranchList = await App.TodoManager.GetBranchListAsync(Constants.SchoolOrgId);
            if (BranchList != null)
            {
                // The unfiltered server list is saved, not the filtered picker list built below.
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
                // UserInfo.Class is read as a comma-separated list of branch ids; with "3,7" only
                // branches whose BranchId prints as "3" or "7" are kept. Whitespace around an id
                // would stop it matching.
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
                // With exactly one permitted branch the branch selector is hidden, since there is
                // nothing to choose; in every non-empty case the user's own campus id is set as
                // the selection.
                if (itemList.Count() > 0)
                {
                    if (itemList.Count() == 1)
                    {
                        BranchBorder.IsVisible = false;
                    }
                    BranchPicker.SelectedValue = Constants.UserInfo.CampusId;
                }
            }
        }
        /// <summary>
        /// Fetches the classes for the user's profile campus, not the BranchPicker selection, and
        /// fills StatePicker with them.
        /// </summary>
        private async void GetClassList()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            ClassList = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            if (ClassList == null)
            {
                // On a null result the alert is shown while the loading mask is still up; the mask
                // is hidden after the if/else.
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                string classIdss = "";
                int ClassIdss = 0;
                List<SfComboBoxItem> comboList = new List<SfComboBoxItem>();
                // Only the first class's name and cls_id are kept; for the list [5, 8, 9]
                // ClassIdss ends up as 5.
                foreach (ClassIds ClassListItem in ClassList)
                {
                    comboList.Add(new SfComboBoxItem { Text = ClassListItem.LThree, Value = "" });
                    if (classIdss == "")
                    {
                        classIdss = ClassListItem.LThree;
                    }
                    if (ClassIdss == 0)
                    {
                        ClassIdss = ClassListItem.cls_id;
                    }
                }
                StatePicker.DataSource = ClassList;
                // With one class it is selected directly. With several, the picker is cleared and
                // given the "Choose Class" watermark and text, then the first class's id is still
                // assigned, so both paths end with the first class selected.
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
        /// <summary>
        /// Loads every section for the campus (class id 0) and the user's session, then refreshes
        /// SectionPicker if a class is already chosen. Staff need a selected branch: with
        /// SelectedIndex -1 it returns without loading, leaving SectionList as it was.
        /// </summary>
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
            // Calls the class-selection handler directly; the handler ignores sender and args, so
            // passing nulls is enough to rebuild the section picker from the new SectionList.
            if (StatePicker.SelectedIndex >= 0)
            {
                StatePicker_SelectionChanged(null, null);
            }
        }
        /// <summary>
        /// Any section change reloads the pending list with the new class, section and campus
        /// filter.
        /// </summary>
        private async void SectionPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            GetLiveList("N");
        }
        /// <summary>
        /// Rebuilds SectionPicker from the sections that belong to the selected class and adds an
        /// extra "All" entry with LthreeID 0. Nothing happens until GetSectionList has filled
        /// SectionList.
        /// </summary>
        private async void StatePicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (SectionList!=null)
            {
                string classIdss = "";
                int SectionIdss = 0;
                List<SfComboBoxItem> comboList = new List<SfComboBoxItem>();
                // comboList counts only the real sections of the class, without the "All" entry
                // added afterwards, and SectionIdss keeps the first section's LthreeID.
                foreach (ClassIds ClassListItem in SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)))
                {
                    comboList.Add(new SfComboBoxItem { Text = ClassListItem.LThree, Value = "" });
                    if (classIdss == "")
                    {
                        classIdss = ClassListItem.LThree;
                    }
                    if (SectionIdss == 0)
                    {
                        SectionIdss = ClassListItem.LthreeID;
                    }
                }

                // For class 5 with sections A (11) and B (12) the picker list becomes A, B, All.
                List<ClassIds> newCList = SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)).ToList();
                newCList.Add(new ClassIds() { LthreeID = 0, LThree = "All" });

                SectionPicker.DataSource = newCList;
                // One real section is selected directly. Otherwise the picker is cleared and
                // watermarked, then the first section's id is assigned; in the A/B example that is
                // 11. With no sections, SectionIdss stays 0, the same LthreeID the "All" entry
                // carries.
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
        /// <summary>
        /// Opens the content_url of the bound eCommunications_Trans record in the device's external
        /// handler; the button's binding context must be that type or nothing happens.
        /// </summary>
        private async void ChapterButton_OnClicked(System.Object sender, System.EventArgs e)
        {
            eCommunications_Trans HWRecord = (sender as SfButton).BindingContext as eCommunications_Trans;
            if (HWRecord != null)
            {
                Device.OpenUri(new Uri(HWRecord.content_url));
            }
        }
        /// <summary>
        /// Routes a tap on a row's status button. LIVE and SCHEDULE items either open the in-app
        /// LiveClassPage, when content_thumb_url is "Live" or "Record", or report the student's
        /// start to the server and then open the message_Id link outside the app. Any other status
        /// opens the start popup, and only for staff.
        /// </summary>
        private async void StatusButton_Clicked(System.Object sender, System.EventArgs e)
        {
            eCommunications HWRecord = (sender as SfButton).BindingContext as eCommunications;
            if (HWRecord != null)
            {
                if (HWRecord.remarks1 == "LIVE" | HWRecord.remarks1 == "SCHEDULE")
                {
                    if (HWRecord.content_thumb_url == "Live" || HWRecord.content_thumb_url == "Record")
                    {
                        Navigation.PushAsync(new LiveClassPage(HWRecord));
                    }
                    else
                    {
                        // The start report uses the user's profile campus, class and section, not
                        // the pickers, and is awaited before the link is opened.
                        await App.TodoManager.LiveScheduleStudentStartAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, HWRecord.communication_id, Constants.UserInfo.ClassId, Constants.UserInfo.LFourId, "");
                        Device.OpenUri(new Uri(HWRecord.message_Id));
                    }
                }
                else if (!Constants.UserInfo.IsStudent)
                {
                    // The popup reloads this page through the IsLiveSave flag when it closes, via
                    // the shared Disappearing handler.
                    LiveStartPage LivePage = new LiveStartPage(HWRecord);
                    LivePage.Disappearing += _youtubePopup_Disappearing;
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(LivePage, true);
                }
            }
        }

        /// <summary>
        /// Shared Disappearing handler for the start, add and edit popups. The flag is cleared
        /// before reloading so that the page's Appearing handler, which checks the same flag, does
        /// not reload a second time.
        /// </summary>
        private void _youtubePopup_Disappearing(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Covers pages pushed onto the navigation stack rather than shown as popups: returning to
        /// this page reloads the pending list only if a save set IsLiveSave.
        /// </summary>
        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            if(Constants.IsLiveSave)
            {
                Constants.IsLiveSave = false;
                GetLiveList("N");
            }
        }

        /// <summary>
        /// Tab 0 requests pending ("N") schedules; any other tab requests completed ("C") ones.
        /// </summary>
        private void tabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
            if (e.Index == 0)
            {
                GetLiveList("N");
            }
            else
            {
                GetLiveList("C");
            }
        }

        /// <summary>
        /// Asks staff to confirm, then stops the selected live class on the server and reloads the
        /// pending list. The campus comes from BranchPicker and overwrites the profile value
        /// assigned just before.
        /// </summary>
        private async void StopButton_Clicked(System.Object sender, System.EventArgs e)
        {
            eCommunications HWRecord = (sender as SfButton).BindingContext as eCommunications;
            if (HWRecord != null)
            {
                if (!Constants.UserInfo.IsStudent)
                {
                    int CampusId = Constants.UserInfo.CampusId;
                    CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
                    if (await DisplayActionSheet("Are you sure you want to stop live class.", "Cancel", null, "Stop Now") == "Stop Now")
                    {
                        // Schedule id, join link and channel id are stored in shared Constants
                        // before the stop call, which reads the schedule and channel ids back from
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

        /// <summary>
        /// Opens the schedule editor for an existing record. A class and a section must be
        /// selected, otherwise an error alert is shown and nothing opens. The record's own emp_id
        /// is passed as the owner.
        /// </summary>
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

                        LiveScheduleAddPage schedulePage = new LiveScheduleAddPage(HWRecord, CampusId, ClassId, SectionId, HWRecord.emp_id);
                        schedulePage.Disappearing += _youtubePopup_Disappearing;
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(schedulePage, true);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the same editor as EditButton_Clicked with a null record, which the editor
        /// receives as a new schedule, and the current user's StudentId as the owner. Students
        /// never reach the editor, since the method does nothing for them.
        /// </summary>
        private async void AddButtonPressed(System.Object sender, System.EventArgs e)
        {
            int CampusId = Constants.UserInfo.CampusId;
            int ClassId = 0;
            int SectionId = 0;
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

        /// <summary>
        /// Applies the stored safe-area height to the iOSSafeArea element only when the app
        /// settings enable it.
        /// </summary>
        void ContentPage_SizeChanged(System.Object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        /// <summary>
        /// A new branch changes the campus used for sections, so sections are reloaded and, through
        /// GetSectionList, the section picker is rebuilt.
        /// </summary>
        private void BranchPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            GetSectionList();
        }

        /// <summary>
        /// Builds the group header label, whose text is the group Key (the tdate date from the
        /// KeySelector) formatted by the DateTimeToStringConverter resource.
        /// </summary>
        private DataTemplate CreateScheduleGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var headerLabel = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    FontFamily = (OnPlatform<string>)FindScheduleResource("Montserrat-Medium"),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineHeight = 1.5
                };
                headerLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: (IValueConverter)FindScheduleResource("DateTimeToStringConverter")));
                headerLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return headerLabel;
            });
        }

        /// <summary>
        /// Looks a key up in the page resources first, then in the application resources, and
        /// returns null when neither has it.
        /// </summary>
        private object FindScheduleResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Builds a list row in code: a titled header row with a gradient status button, then
        /// content and description lines separated by one-unit lines. Font sizes depend on platform
        /// and idiom, and the cell's bindings use the property names filled in GetLiveList.
        /// </summary>
        private object LoadDataTemplate()
        {
            double defaultFontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));

            double titleFontSize;
            double detailFontSize;
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    // Android and iOS use 16 on phones, 18 on tablets and the platform default on
                    // any other idiom.
                    titleFontSize = IdiomFontSize(16, 18, defaultFontSize);
                    detailFontSize = IdiomFontSize(16, 18, defaultFontSize);
                    break;
                case Device.macOS:
                    titleFontSize = 18;
                    detailFontSize = defaultFontSize;
                    break;
                case Device.UWP:
                    titleFontSize = IdiomFontSize(18, 20, 20);
                    detailFontSize = 12;
                    break;
                case Device.WPF:
                    titleFontSize = 20;
                    detailFontSize = defaultFontSize;
                    break;
                default:
                    titleFontSize = defaultFontSize;
                    detailFontSize = defaultFontSize;
                    break;
            }

            var titleLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#474747"),
                FontAttributes = FontAttributes.Bold,
                FontSize = titleFontSize
            };
            titleLabel.SetBinding(Label.TextProperty, "title");

            var startStop = new SfGradientStop { Offset = 0 };
            startStop.SetBinding(SfGradientStop.ColorProperty, "remarks2");
            var endStop = new SfGradientStop { Offset = 1 };
            endStop.SetBinding(SfGradientStop.ColorProperty, "remarks3");

            // The button text shows remarks1 and its taps go to StatusButton_Clicked, so the row's
            // status text decides what a tap does.
            var statusButton = new SfButton
            {
                Margin = new Thickness(2, 2, 2, 2),
                Style = (Style)FindStaticResource("SfGradientButtonStyleHW"),
                CornerRadius = new Thickness(1.0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                BackgroundGradient = new SfLinearGradientBrush
                {
                    GradientStops = { startStop, endStop }
                }
            };
            statusButton.SetBinding(SfButton.TextProperty, "remarks1");
            statusButton.Clicked += StatusButton_Clicked;

            var contentLabel = new Label
            {
                Padding = new Thickness(10, 0, 0, 0),
                TextColor = Color.FromHex("#474747"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = detailFontSize
            };
            contentLabel.SetBinding(Label.TextProperty, "content_url_local");

            var descriptionLabel = new Label
            {
                Padding = new Thickness(10, 0, 0, 0),
                TextColor = Color.FromHex("#474747"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = detailFontSize
            };
            descriptionLabel.SetBinding(Label.TextProperty, "description");

            // Starts hidden and disabled, and nothing in this template binds IsVisible or
            // IsEnabled, so it stays that way.
            var attachmentButton = new SfButton
            {
                Padding = new Thickness(0.0),
                IsEnabled = false,
                IsVisible = false,
                CornerRadius = new Thickness(4.0),
                Margin = new Thickness(0, 0, 2, 0),
                FontSize = 25,
                WidthRequest = 45,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)FindStaticResource("NavigationBarButtonStyle"),
                Text = (string)FindStaticResource("Attachment")
            };
            attachmentButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
            attachmentButton.SetDynamicResource(SfButton.TextColorProperty, "HyperLink");

            var frame = new Frame
            {
                Padding = 1,
                Margin = 1,
                CornerRadius = 2f,
                HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS,

                Content = new Grid
                {
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children =
                    {
                        new Grid
                        {
                            RowSpacing = 0,
                            RowDefinitions =
                            {
                                new RowDefinition { Height = GridLength.Star }
                            },
                            Children =
                            {
                                new Grid
                                {
                                    // Three columns (0 wide, flexible, 120 wide) and five rows,
                                    // where rows 1 and 3 are one unit high and hold the separator
                                    // lines between the flexible text rows.
                                    RowSpacing = 0,
                                    ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(0, GridUnitType.Absolute) },
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                        new ColumnDefinition { Width = new GridLength(120, GridUnitType.Absolute) }
                                    },
                                    RowDefinitions =
                                    {
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                                    },
                                    Children =
                                    {
                                        { new Grid(), 0, 0 },

                                        {
                                            new Grid
                                            {
                                                RowSpacing = 1,
                                                Padding = 5,
                                                VerticalOptions = LayoutOptions.Center,
                                                RowDefinitions =
                                                {
                                                    new RowDefinition { Height = GridLength.Star }
                                                },
                                                Children =
                                                {
                                                    { titleLabel, 0, 0 }
                                                }
                                            },
                                            1, 0
                                        },

                                        {
                                            new Grid
                                            {
                                                HorizontalOptions = LayoutOptions.Center,
                                                VerticalOptions = LayoutOptions.Center,
                                                Children =
                                                {
                                                    statusButton
                                                }
                                            },
                                            2, 0
                                        },

                                        {
                                            new BoxView
                                            {
                                                // Children.Add with four numbers takes left, right,
                                                // top and bottom, so 0, 3, 1, 2 spans all three
                                                // columns in row 1.
                                                Margin = new Thickness(5, 0, 5, 0),
                                                BackgroundColor = Color.LightGray
                                            },
                                            0, 3, 1, 2
                                        },

                                        { contentLabel, 0, 3, 2, 3 },

                                        {
                                            new BoxView
                                            {
                                                Margin = new Thickness(5, 0, 5, 0),
                                                BackgroundColor = Color.LightGray
                                            },
                                            0, 3, 3, 4
                                        },

                                        { descriptionLabel, 0, 3, 4, 5 },

                                        { attachmentButton, 0, 3, 2, 3 }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            // The frame outline takes the hex colour that GetLiveList stores in fileName.
            frame.SetBinding(Frame.OutlineColorProperty, "fileName");

            return new ViewCell
            {
                View = new Grid
                {
                    Padding = new Thickness(2),
                    Margin = new Thickness(1),
                    BackgroundColor = Color.FromHex("#F0F0F0"),
                    Children =
                    {
                        frame
                    }
                }
            };
        }

        /// <summary>
        /// Picks a size by device idiom; idioms other than phone and tablet, such as desktop or TV,
        /// get the third value.
        /// </summary>
        private static double IdiomFontSize(double phone, double tablet, double otherwise)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                default:
                    return otherwise;
            }
        }

        /// <summary>
        /// Unlike FindScheduleResource, a key missing from both dictionaries is not turned into
        /// null: the application ResourceDictionary indexer throws KeyNotFoundException.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
