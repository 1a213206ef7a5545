using Acr.UserDialogs;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Pages;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveScheduleAddPage : PopupPage
    {
        private List<ClassIds> ClassList;
        private List<ClassIds> SectionList;

        public int _CampusId = 0, _ClassId = 0, _SectionId = 0, _TeacherId = 0;

        private eCommunications HWRecord;

        public LiveScheduleAddPage(eCommunications hwRecord, int _campusid, int _classid, int _sectionid, int _teacherid)
        {
            InitializeComponent();
            HWRecord = hwRecord;

            _CampusId = _campusid;
            _ClassId = _classid;
            _SectionId = _sectionid;
            _TeacherId = _teacherid;

            TitleLabel.Text = "Add Schedule";
            GetSectionList();
            GetClassList();
            GetLiveTypes();
        }

        /// <summary>
        /// Both GetClassList and GetSectionList call this when their load finishes, so it runs
        /// twice. Sections can only be filled once SectionList has arrived, so whichever load ends
        /// last completes the form.
        /// </summary>
        private void Fill_LiveClass()
        {
            StatePicker.SelectedValue = _ClassId;
            // The handler is called directly so the section list is rebuilt for the preset class.
            // Sender and e are never read.
            StatePicker_SelectionChanged(null, null);

            SectionPicker.SelectedValue = _SectionId;
            SectionPicker_SelectionChanged(null, null);

            if (HWRecord != null)
            {
                var parts1 = HWRecord.content_ext.Split(' ');
                var partDate1 = parts1[0].Split('/');
                var partTime1 = parts1[1].Split(':');

                DateTime d1 = new DateTime(Convert.ToInt32(partDate1[0]), Convert.ToInt32(partDate1[1]), Convert.ToInt32(partDate1[2]));
                TimeSpan t1 = new TimeSpan(Convert.ToInt32(partTime1[0]), Convert.ToInt32(partTime1[1]), 0);

                // The end comes from tdate and the start from content_ext. Seconds are dropped
                // from both, which matches the pickers.
                DateTime d2 = new DateTime(HWRecord.tdate.Year, HWRecord.tdate.Month, HWRecord.tdate.Day);
                TimeSpan t2 = new TimeSpan(HWRecord.tdate.Hour, HWRecord.tdate.Minute, 0);

                ScheduleFromDatePicker.Date = d1;
                ScheduleFromTimePicker.Time = t1;

                ScheduleToDatePicker.Date = d2;
                ScheduleToTimePicker.Time = t2;

                SubjectEntry.Text = HWRecord.description;
                // The stored type must equal one of the strings in GetLiveTypes, or nothing is
                // selected.
                LiveTypePicker.SelectedValue = HWRecord.content_thumb_url;
                ChannelEntry.Text = HWRecord.message_Id;
            }
        }

        async void OnCloseButtonTapped(object sender, EventArgs e)
        {
            // This closes every open popup, not just this one.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
        }

        async void GetLiveTypes()
        {
            List<ClassIds> types = new List<ClassIds>();
            // Display text and value are the same string, so the saved live type reads the same as
            // the label.
            types.Add(new ClassIds() { Lone = "Live", Ltwo = "Live" });
            types.Add(new ClassIds() { Lone = "Record", Ltwo = "Record" });
            types.Add(new ClassIds() { Lone = "Google Meet", Ltwo = "Google Meet" });
            types.Add(new ClassIds() { Lone = "Zoom", Ltwo = "Zoom" });

            LiveTypePicker.DataSource = types;
        }

        async void GetClassList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                ClassList = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
                if (ClassList == null)
                {
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
                else
                {
                    string str = "";
                    int Classid = 0;
                    List<SfComboBoxItem> soures = new List<SfComboBoxItem>();
                    foreach (var item in ClassList)
                    {
                        soures.Add(new SfComboBoxItem(item.LThree, ""));
                        if (str == "")
                            str = item.LThree;
                        if (Classid == 0)
                            Classid = item.cls_id;
                    }
                    StatePicker.DataSource = ClassList;
                    Classid = _ClassId;
                    if (soures.Count == 1)
                    {
                        StatePicker.SelectedValue = Classid;
                    }
                    else
                    {
                        // The picker is cleared before the preset class is applied. If _ClassId
                        // matches no class, the watermark is shown instead of a stale pick.
                        StatePicker.SelectedValue = null;
                        StatePicker.SelectedIndex = -1;
                        StatePicker.Watermark = "Choose Class";
                        StatePicker.Text = "Choose Class";
                        StatePicker.SelectedValue = Classid;
                    }
                }
                UserDialogs.Instance.HideLoading();

                Fill_LiveClass();
            }
        }

        async void GetSectionList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                SectionList = await App.TodoManager.GetClassSectionAsync(Constants.UserInfo.SchoolId, 0, _CampusId, Constants.UserInfo.SessionId);
                UserDialogs.Instance.HideLoading();

                Fill_LiveClass();
            }
        }

        async void GetTeachersList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

                // A null picker value converts to 0 here, so the staff list is requested before a
                // class or section is chosen.
                var ExamList = await App.TodoManager.GetStaffListAsync(Constants.UserInfo.SchoolId, 0, _CampusId, Convert.ToInt32(StatePicker.SelectedValue), Convert.ToInt32(SectionPicker.SelectedValue));
                if (ExamList == null)
                {
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
                else
                {
                    StaffPicker.DataSource = ExamList;
                    StaffPicker.SelectedValue = null;
                    StaffPicker.SelectedIndex = -1;
                    StaffPicker.Watermark = "Choose Teacher";
                    StaffPicker.Text = "Choose Teacher";
                    // The teacher list reloads on every section change, and each reload selects
                    // _TeacherId again.
                    StaffPicker.SelectedValue = _TeacherId;
                }
                UserDialogs.Instance.HideLoading();
            }
        }

        private async void StatePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SectionList != null)
            { 
                string str = "";
                int Classid = 0;
                List<SfComboBoxItem> soures = new List<SfComboBoxItem>();
                foreach (var item in SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)))
                {
                    soures.Add(new SfComboBoxItem(item.LThree, ""));
                    if (str == "")
                        str = item.LThree;
                    if (Classid == 0)
                        Classid = item.cls_id;
                }

                var list1 = SectionList.Where(s => s.cls_id == Convert.ToInt32(StatePicker.SelectedValue)).ToList();
                // "All" with id 0 is added after the real sections, so the list is never empty. It
                // is left out of the soures count used below.
                list1.Add(new ClassIds() { LthreeID = 0, LThree = "All" });
                SectionPicker.DataSource = list1;

                // The preset section is selected whatever class is chosen. If that class has no
                // such section, the picker shows "Choose Section".
                Classid = _SectionId;
                if (soures.Count == 1)
                {
                    SectionPicker.SelectedValue = Classid;
                }
                else
                {
                    SectionPicker.SelectedValue = null;
                    SectionPicker.SelectedIndex = -1;
                    SectionPicker.Watermark = "Choose Section";
                    SectionPicker.Text = "Choose Section";
                    SectionPicker.SelectedValue = Classid;
                }
            }
        }

        async void SaveButtonClicked(object sender, EventArgs e)
        {
            if(StatePicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Class not selected", "OK");
                return;
            }
            if (SectionPicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Section not selected", "OK");
                return;
            }
            if (StaffPicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Teacher not selected", "OK");
                return;
            }
            if (LiveTypePicker.SelectedIndex == -1)
            {
                await DisplayAlert("Alert", "Live type not selected", "OK");
                return;
            }
            // Only null is rejected, so an empty subject passes.
            if (SubjectEntry.Text == null)
            {
                await DisplayAlert("Alert", "Subject not entered", "OK");
                return;
            }
            if (ChannelEntry.Text == null)
            {
                await DisplayAlert("Alert", "Url not entered", "OK");
                return;
            }
            // This also accepts "https" links. Only the prefix is checked.
            if (!ChannelEntry.Text.StartsWith("http"))
            {
                await DisplayAlert("Alert", "Please enter valid Url", "OK");
                return;
            }

            // The date pickers give midnight, and the time is added to that. For example, 9:30
            // adds 9 hours and 30 minutes.
            DateTime _fromdate = ScheduleFromDatePicker.Date;
            DateTime _todate = ScheduleToDatePicker.Date;
            _fromdate = _fromdate.AddHours(ScheduleFromTimePicker.Time.Hours);
            _fromdate = _fromdate.AddMinutes(ScheduleFromTimePicker.Time.Minutes);

            _todate = _todate.AddHours(ScheduleToTimePicker.Time.Hours);
            _todate = _todate.AddMinutes(ScheduleToTimePicker.Time.Minutes);

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            int CampusId = _CampusId;
            int StaffId = Convert.ToInt32(StaffPicker.SelectedValue);

            int ScheduleId = 0;
            // With no record the schedule is added. Otherwise the record's communication_id is
            // edited.
            if (HWRecord == null)
            {
                // Section and link are sent as one field joined by "~".
                ScheduleId = await App.TodoManager.LiveScheduleSaveAsync(Constants.UserInfo.SchoolId, StaffId, CampusId, Convert.ToInt32(StatePicker.SelectedValue), _fromdate, _todate, SubjectEntry.Text, LiveTypePicker.SelectedValue.ToString(), SectionPicker.SelectedValue.ToString() + "~" + ChannelEntry.Text);
            }
            else
            {
                ScheduleId = await App.TodoManager.LiveScheduleEditAsync(Constants.UserInfo.SchoolId, StaffId, CampusId, Convert.ToInt32(StatePicker.SelectedValue), _fromdate, _todate, SubjectEntry.Text, LiveTypePicker.SelectedValue.ToString(), SectionPicker.SelectedValue.ToString() + "~" + ChannelEntry.Text, HWRecord.communication_id);
            }

            UserDialogs.Instance.HideLoading();

            // -2 means the time slot is taken and -1 means the save failed. Any other value counts
            // as success.
            if (ScheduleId == -2)
            {
                await DisplayAlert("Alert", "Channel schedule not available", "OK");
                return;
            }
            if (ScheduleId == -1)
            {
                await DisplayAlert("Alert", "Channel schedule not saved", "OK");
                return;
            }

            // This flag tells the calling page that a schedule was saved.
            Constants.IsLiveSave = true;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
        }

        private void LiveTypePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void SectionPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The teacher list depends on both class and section, so it reloads here.
            GetTeachersList();
        }
    }
}
