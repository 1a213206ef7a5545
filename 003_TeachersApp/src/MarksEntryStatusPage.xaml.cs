/*
 * Enters and saves marks for one exam and class, one subject at a time. The exam and class come
 * from Constants.SelExamSchRecord and SelExamClassRecord, which must be set before the page is
 * built. Subjects fill a picker, and choosing one, including the first, which is picked
 * automatically, loads its students into the grid. Save joins the students' ids, attendance and
 * marks into three comma lists in the same order and sends them. On success the subject is marked
 * as entered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarksEntryStatusPage : ContentPage
    {
        /// <summary>
        /// Parallel to the picker items: picker index i is SubjectList[i], so both are filled
        /// together and in the same order.
        /// </summary>
        List<e_exam_marks_entry_status> SubjectList;
        /// <summary>
        /// Holds the grid's rows for the current subject. Save reads IsPresent and Marks from these
        /// same objects.
        /// </summary>
        List<e_StudentMarkEntry> StudentList;

        public MarksEntryStatusPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Marks Entry";
            // Both Constants records must already be set; a null one throws here, before any load
            // starts.
            ExamNameLabel.Text = "Exam: " + Constants.SelExamSchRecord.exam_name;
            ClassLabel.Text = Constants.SelExamClassRecord.LThree + " - " + Constants.SelExamClassRecord.CategoryName;
            GetSubjectList();
        }

        private async void GetSubjectList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            SubjectList = await App.TodoManager.GetMarksStatusAsync(Constants.SelExamSchRecord.exam_schedule_id, Constants.UserInfo.StudentId, Constants.SelExamSchRecord.TermID,
                Constants.UserInfo.CampusId, Constants.SelExamClassRecord.cls_id, Constants.SelExamClassRecord.LthreeID, "", Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();
            if (SubjectList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            foreach (e_exam_marks_entry_status rec in SubjectList)
            {
                SubjectPicker.Items.Add(rec.Group_name);
            }
            if (SubjectList.Count > 0)
            {
                // Selecting index 0 raises the picker's change event, so the first subject's
                // students load. With no subjects the index stays -1 and the grid stays empty.
                SubjectPicker.SelectedIndex = 0;
            }
        }

        private void SubjectPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetStudentList();
        }

        private async void GetStudentList()
        {
            // -1 means nothing is picked, for example when the subject list came back empty.
            if (SubjectPicker.SelectedIndex < 0)
            {
                return;
            }
            e_exam_marks_entry_status subject = SubjectList[SubjectPicker.SelectedIndex];
            // Example: MaxMarks 50 with MarksGiven "Y" shows "Max 50, entered". Any other
            // MarksGiven value reads as not entered.
            StatusLabel.Text = "Max " + subject.MaxMarks + (subject.MarksGiven == "Y" ? ", entered" : ", not entered");
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            StudentList = await App.TodoManager.GetMarksStudentsAsync(subject.exam_schedule_id, subject.cls_id, subject.Level4Id, subject.GroupId, 0, 0,
                subject.CampusId, subject.TermId, Constants.UserInfo.SessionId, Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();
            // On failure StudentList is null while the grid still shows the previous subject's
            // rows. Save then stops at its empty check.
            if (StudentList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            grid.ItemsSource = StudentList;
        }

        private async void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // Also reached after a failed student load, which leaves StudentList null.
            if (StudentList == null || StudentList.Count == 0)
            {
                await DisplayAlert("", "No Record Edited. Marks NOT sent for Save", "OK");
                return;
            }
            e_exam_marks_entry_status subject = SubjectList[SubjectPicker.SelectedIndex];
            Marks_Data MarksData = new Marks_Data();
            MarksData.MarksRecord = subject;
            MarksData.Stu_Ids = string.Join(",", StudentList.Select(s => s.StudentId));
            // The three lists line up by position, so the nth id, flag and mark belong to the same
            // student.
            MarksData.Presents = string.Join(",", StudentList.Select(s => s.IsPresent ? "P" : "A"));
            // Absent students send an empty mark, and present ones send their trimmed text, with
            // null read as "". Example: student 12 present with " 45 " and student 15 absent give
            // Stu_Ids "12,15", Presents "P,A" and Marks "45,".
            MarksData.Marks = string.Join(",", StudentList.Select(s => s.IsPresent ? (s.Marks ?? "").Trim() : ""));
            MarksData.result = "";
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // The reply replaces MarksData and only its result is read. Exactly "success" counts
            // as saved; any other text is shown to the user as it is.
            MarksData = await App.TodoManager.SaveMarksAsync(MarksData);
            UserDialogs.Instance.HideLoading();
            if (MarksData.result == "success")
            {
                // Updates the cached subject, so picking it again shows "entered" without a
                // reload.
                subject.MarksGiven = "Y";
                StatusLabel.Text = "Max " + subject.MaxMarks + ", entered";
                await DisplayAlert("", "Marks information successfully sent.", "OK");
            }
            else
            {
                await DisplayAlert("", MarksData.result, "OK");
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                // Applied only when the safe-area setting is on, as on the exams page.
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
