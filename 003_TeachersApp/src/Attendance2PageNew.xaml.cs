using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using TeachersApp.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Attendance2PageNew : ContentPage
    {
        /// <summary>
        /// Parsed from Constants.SelAttRecord.HoliDays in the constructor; they stay zero when no
        /// record was selected.
        /// </summary>
        int CampusId, SessionId, CourseCategoryId;
        /// <summary>
        /// Built from the fourth HoliDays field, read as year/month/day; it is both the load date
        /// and the save date.
        /// </summary>
        DateTime AttDate;
        int classId, LFourId;
        /// <summary>
        /// The list the grid and the switch handlers work on; it stays null until GetAttendanceList
        /// succeeds, and FillGrid and OnNextButtonClicked check for that.
        /// </summary>
        ObservableCollection<StudentBO> StudentList;
        /// <summary>
        /// Filled in the same step as StudentList; OnNextButtonClicked looks up each student in it
        /// by StudentId.
        /// </summary>
        List<StudentBO> BeforeStudentList;
        public Attendance2PageNew()
        {
            InitializeComponent();
            // Options are added in a fixed order because FillGrid reads the selected text and
            // compares it to these exact strings.
            TitleLabel.Text = "Attendance - Students";
            TypePicker.Items.Add("All");
            TypePicker.Items.Add("Present");
            TypePicker.Items.Add("Absent");
            TypePicker.SelectedIndex = 0;
            AMPMPicker.Items.Add("All");
            AMPMPicker.Items.Add("AM");
            AMPMPicker.Items.Add("PM");
            AMPMPicker.SelectedIndex = 0;
            if (Constants.SelAttRecord != null)
            {
                // HoliDays must hold at least six comma-separated fields (campus, session, course
                // category, date, class, LFourId); fewer fields, or non-numeric text, makes the
                // parsing throw.
                var arr = Constants.SelAttRecord.HoliDays.Split(',');
                CampusId = Convert.ToInt32(arr[0]);
                SessionId = Convert.ToInt32(arr[1]);
                CourseCategoryId = Convert.ToInt32(arr[2]);
                // For example "2023/4/9" gives year 2023, month 4, day 9; the date part is split
                // three times, once for each component.
                AttDate = new DateTime(Convert.ToInt32(arr[3].Split('/')[0]), Convert.ToInt32(arr[3].Split('/')[1]), Convert.ToInt32(arr[3].Split('/')[2]));
                classId = Convert.ToInt32(arr[4]);
                LFourId = Convert.ToInt32(arr[5]);

                // Month is shown as the class name here.
                ClassLabel.Text = Constants.SelAttRecord.Month;
                GetAttendanceList();
            }
        }
        /// <summary>
        /// Async void, so the constructor does not wait for it; the page appears first and the
        /// loading mask covers the grid until the list arrives.
        /// </summary>
        private async void GetAttendanceList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Clear);
            List<StudentBO> ClassList = await App.TodoManager.GetAttStudentListAsync(Constants.UserInfo.SchoolId, AttDate,
                classId, LFourId, CampusId, SessionId);
            // A null result is treated as a connection failure, and StudentList stays null, so the
            // filters and Next see no students.
            if (ClassList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                UserDialogs.Instance.HideLoading();
                return;
            }
            StudentList = new ObservableCollection<StudentBO>(ClassList);
            // HNo carries the AM mark and City the PM mark as "P" or "A"; any other value leaves
            // the matching flag at whatever value it already had.
            foreach (StudentBO StuRecord in StudentList)
            {
                if (StuRecord.HNo == "P")
                {
                    StuRecord.IsProfile = true;
                }
                else if (StuRecord.HNo == "A")
                {
                    StuRecord.IsProfile = false;
                }
                if (StuRecord.City == "P")
                {
                    StuRecord.IsAttendance = true;
                }
                else if (StuRecord.City == "A")
                {
                    StuRecord.IsAttendance = false;
                }
            }
            // Snapshot taken after the flags are set; it is the list OnNextButtonClicked checks
            // each student against.
            BeforeStudentList = StudentList.ToList();
            grid.ItemsSource = StudentList;
            NosLabel.Text = StudentList.Count.ToString();
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Binds the AM switch of a row to IsProfile on the matching StudentList entry, found by
        /// StudentId rather than by using the bound object directly.
        /// </summary>
        private void AMSwitch_Toggled(object sender, SwitchStateChangedEventArgs e)
        {
            try
            {
                StudentBO SelRecord = (sender as SfSwitch).BindingContext as StudentBO;
                if (SelRecord != null)
                {
                    StudentBO StuRecord = StudentList.Where(s => s.StudentId == SelRecord.StudentId).FirstOrDefault();
                    if (StuRecord != null)
                    {
                        // NewValue is a nullable bool; a null value, or a sender that is not an
                        // SfSwitch, throws and is swallowed by the empty catch, leaving the record
                        // as it was.
                        StuRecord.IsProfile = e.NewValue.Value;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same as AMSwitch_Toggled, but for the PM switch, which writes IsAttendance.
        /// </summary>
        private void PMSwitch_Toggled(object sender, SwitchStateChangedEventArgs e)
        {
            try
            {
                StudentBO SelRecord = (sender as SfSwitch).BindingContext as StudentBO;
                if (SelRecord != null)
                {
                    StudentBO StuRecord = StudentList.Where(s => s.StudentId == SelRecord.StudentId).FirstOrDefault();
                    if (StuRecord != null)
                    {
                        StuRecord.IsAttendance = e.NewValue.Value;
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        private void TypePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGrid();
        }

        /// <summary>
        /// Rebuilds the grid from StudentList using the two pickers: TypePicker picks Present,
        /// Absent or everyone, and AMPMPicker picks which session the filter tests and which switch
        /// column is shown.
        /// </summary>
        void FillGrid()
        {
            // Pickers can fire before loading finishes, so there is nothing to filter yet.
            if (StudentList == null)
            {
                return;
            }
            string SelAttType = TypePicker.Items[TypePicker.SelectedIndex];
            string SelAMPMType = AMPMPicker.Items[AMPMPicker.SelectedIndex];
            // Cleared first so the grid rebinds even when the same collection is assigned again.
            grid.ItemsSource = null;

            if (SelAttType == "Present")
            {
                if (SelAMPMType == "All")
                {
                    // "All" sessions with Present means present in either session; a student with
                    // AM present and PM absent shows here and also under Absent with All.
                    grid.ItemsSource = StudentList.Where(s => s.IsProfile || s.IsAttendance).ToList();
                    NosLabel.Text = StudentList.Where(s => s.IsProfile || s.IsAttendance).Count().ToString();
                }
                else if (SelAMPMType == "AM")
                {
                    grid.ItemsSource = StudentList.Where(s => s.IsProfile).ToList();
                    NosLabel.Text = StudentList.Where(s => s.IsProfile).Count().ToString();
                }
                else if (SelAMPMType == "PM")
                {
                    grid.ItemsSource = StudentList.Where(s => s.IsAttendance).ToList();
                    NosLabel.Text = StudentList.Where(s => s.IsAttendance).Count().ToString();
                }
            }
            else if (SelAttType == "Absent")
            {
                if (SelAMPMType == "All")
                {
                    // The reverse: absent in at least one session.
                    grid.ItemsSource = StudentList.Where(s => !s.IsProfile || !s.IsAttendance).ToList();
                    NosLabel.Text = StudentList.Where(s => !s.IsProfile || !s.IsAttendance).Count().ToString();
                }
                else if (SelAMPMType == "AM")
                {
                    grid.ItemsSource = StudentList.Where(s => !s.IsProfile).ToList();
                    NosLabel.Text = StudentList.Where(s => !s.IsProfile).Count().ToString();
                }
                else if (SelAMPMType == "PM")
                {
                    grid.ItemsSource = StudentList.Where(s => !s.IsAttendance).ToList();
                    NosLabel.Text = StudentList.Where(s => !s.IsAttendance).Count().ToString();
                }
            }
            else
            {
                // With type "All" each branch binds the full StudentList; only the column
                // visibility below depends on the session.
                if (SelAMPMType == "All")
                {
                    grid.ItemsSource = StudentList;
                }
                else if (SelAMPMType == "AM")
                {
                    grid.ItemsSource = StudentList;
                }
                else if (SelAMPMType == "PM")
                {
                    grid.ItemsSource = StudentList;
                }
                // The count is set only when the filter runs, so toggling a switch later does not
                // refresh it until a picker changes.
                NosLabel.Text = StudentList.Count.ToString();
            }
            if (SelAMPMType == "All")
            {
                // Columns are found by their mapping name, so these keys must match the grid
                // column definitions.
                grid.Columns["IsProfile"].IsHidden = false;
                grid.Columns["IsAttendance"].IsHidden = false;
            }
            else if (SelAMPMType == "AM")
            {
                grid.Columns["IsProfile"].IsHidden = false;
                grid.Columns["IsAttendance"].IsHidden = true;
            }
            else if (SelAMPMType == "PM")
            {
                grid.Columns["IsProfile"].IsHidden = true;
                grid.Columns["IsAttendance"].IsHidden = false;
            }
        }
        /// <summary>
        /// Pushes a new Attendance1PageNew onto the stack instead of popping, unlike
        /// BackButtonPressed.
        /// </summary>
        void OnBackButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Attendance1PageNew());
        }

        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            // SIds collects student ids; Col1 and Col2 hold AM and PM marks, and Col3 to Col12 get
            // "P" for every student.
            string SIds = "", Col1 = "", Col2 = "", Col3 = "", Col4 = "", Col5 = "",
                Col6 = "", Col7 = "", Col8 = "", Col9 = "", Col10 = "", Col11 = "", Col12 = "";

            // A null StudentList, after a failed load, yields an empty loop, so the "No Record
            // Edited" message is shown.
            foreach (StudentBO StuRecord in StudentList ?? Enumerable.Empty<StudentBO>())
            {
                // First throws if a student is missing from BeforeStudentList; both lists come
                // from the same load, so each student normally matches.
                if (BeforeStudentList.Where(S => S.StudentId == StuRecord.StudentId).First() != null)
                {
                    SIds = SIds + StuRecord.StudentId.ToString() + ",";
                    if (StuRecord.IsProfile)
                    {
                        Col1 = Col1 + "P,";
                    }
                    else
                    {
                        Col1 = Col1 + "A,";
                    }
                    if (StuRecord.IsAttendance)
                    {
                        Col2 = Col2 + "P,";
                    }
                    else
                    {
                        Col2 = Col2 + "A,";
                    }
                    Col3 = Col3 + "P,";
                    Col4 = Col4 + "P,";
                    Col5 = Col5 + "P,";
                    Col6 = Col6 + "P,";
                    Col7 = Col7 + "P,";
                    Col8 = Col8 + "P,";
                    Col9 = Col9 + "P,";
                    Col10 = Col10 + "P,";
                    Col11 = Col11 + "P,";
                    Col12 = Col12 + "P,";
                }
            }
            // Non-empty only when at least one student was added. Example: ids 5 and 8, with
            // student 8 absent in PM, give SIds "5,8", Col1 "P,P", Col2 "P,A" after the trailing
            // commas are trimmed.
            if (Col1.Length > 0)
            {
                Col1 = Col1.Substring(0, Col1.Length - 1);
                Col2 = Col2.Substring(0, Col2.Length - 1);
                Col3 = Col3.Substring(0, Col3.Length - 1);
                Col4 = Col4.Substring(0, Col4.Length - 1);
                Col5 = Col5.Substring(0, Col5.Length - 1);
                Col6 = Col6.Substring(0, Col6.Length - 1);
                Col7 = Col7.Substring(0, Col7.Length - 1);
                Col8 = Col8.Substring(0, Col8.Length - 1);
                Col9 = Col9.Substring(0, Col9.Length - 1);
                Col10 = Col10.Substring(0, Col10.Length - 1);
                Col11 = Col11.Substring(0, Col11.Length - 1);
                Col12 = Col12.Substring(0, Col12.Length - 1);
                SIds = SIds.Substring(0, SIds.Length - 1);
                Attn_Entry SelAttDetails = new Attn_Entry();
                SelAttDetails.tdate = AttDate;
                SelAttDetails.student_Ids = SIds;
                SelAttDetails.cls_id = classId;
                SelAttDetails.LFourID = LFourId;
                SelAttDetails.CampusId = CampusId;
                SelAttDetails.col1 = Col1;
                SelAttDetails.col2 = Col2;
                SelAttDetails.col3 = Col3;
                SelAttDetails.col4 = Col4;
                SelAttDetails.col5 = Col5;
                SelAttDetails.col6 = Col6;
                SelAttDetails.col7 = Col7;
                SelAttDetails.col8 = Col8;
                SelAttDetails.col9 = Col9;
                SelAttDetails.col10 = Col10;
                SelAttDetails.col11 = Col11;
                SelAttDetails.col12 = Col12;
                // Rollno carries the school id, not a roll number.
                SelAttDetails.Rollno = Constants.UserInfo.SchoolId.ToString();
                Attendance_Data AttData = new Attendance_Data();
                AttData.AttRecord = SelAttDetails;
                // Only AttRecord carries data; the other fields are sent as empty strings.
                AttData.Marks = "";
                AttData.Presents = "";
                AttData.result = "";
                AttData.Stu_Ids = "";
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Clear);
                AttData = await App.TodoManager.SaveAttendanceAsync(AttData);
                UserDialogs.Instance.HideLoading();
                // The result field of the returned object decides success; any other text is shown
                // to the user as the error message.
                if (AttData.result == "success")
                {
                    await DisplayAlert("", "Attendance information successfully sent.", "OK");
                    IReadOnlyList<Page> PageList = Navigation.NavigationStack;
                    // The entries at positions 2 and 1 are removed, higher index first, then a
                    // fresh Attendance1PageNew is pushed, so going back does not return to the
                    // earlier attendance pages.
                    if (PageList.Count >= 3)
                    {
                        Navigation.RemovePage(PageList[2]);
                        Navigation.RemovePage(PageList[1]);
                    }
                    Navigation.PushAsync(new Attendance1PageNew());
                }
                else
                {
                    await DisplayAlert("", AttData.result, "OK");
                }
            }
            else
            {
                await DisplayAlert("", "No Record Edited. Attendance Records NOT sent for Save", "OK");
            }
        }


        private void AMPMPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGrid();
        }

        /// <summary>
        /// Pops this page with animation, returning to whichever page pushed it.
        /// </summary>
        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // Sizes the iOSSafeArea spacer from the app settings whenever the page is resized.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }
    }
}
