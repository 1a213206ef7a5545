/*
 * Shows the students gathered on the class page, all ticked, and lets the teacher untick some
 * before going on. It reloads the students of every class id in Constants.SelClsIds and keeps only
 * those whose id appears in Constants.SelStudents. On Next it writes the still-ticked ids back to
 * Constants.SelStudents and opens HomeWorkCategoryPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public class HomeWorkStudentsPage : ContentPage
    {
        List<StudentReport> StudentList = new List<StudentReport>();
        Label TitleLabel;
        ListView StudentsListView;
        Label CountLabel;
        Button NextButton;

        [Obsolete]
        public HomeWorkStudentsPage()
        {
            Title = "Students";
            TitleLabel = new Label { Text = "Class: " + Constants.SelClsNames, FontSize = 18, FontAttributes = FontAttributes.Bold };
            StudentsListView = new ListView();
            StudentsListView.ItemTapped += StudentsListView_ItemTapped;
            CountLabel = new Label();
            NextButton = new Button { Text = "Next" };
            NextButton.Clicked += OnNextButtonClicked;
            Content = new StackLayout { Padding = 10, Children = { TitleLabel, StudentsListView, CountLabel, NextButton } };
            GetStudentList();
        }

        async void GetStudentList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // A null SelStudents becomes "", so Split yields one empty entry and no student
            // matches.
            var chosen = (Constants.SelStudents ?? "").Split(',');
            // Sends the whole comma list of class ids with 0 as the section, unlike the
            // one-section-per-call requests on the class page.
            var students = await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId,
                "All", "All", "Y", "Y", "Y", "", Constants.SelClsIds, 0, "Admission No|");
            UserDialogs.Instance.HideLoading();
            if (students == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            // Matching is on the id's text. For example, chosen {"12","15"} keeps only students 12
            // and 15.
            StudentList = students.Where(s => chosen.Contains(s.Student_Id.ToString())).ToList();
            // Everyone starts ticked, mirroring the choice made on the class page.
            StudentList.ForEach(s => s.IsSelect = true);
            ShowStudents();
        }

        void ShowStudents()
        {
            StudentsListView.ItemsSource = StudentList.Select(s => (s.IsSelect ? "[x] " : "[ ] ") + s.Admission_No + " " + s.Student_Name + " (" + s.Course + "-" + s.Section + ")").ToList();
            // Example: three of five students ticked shows "Selected: 3 of 5".
            CountLabel.Text = "Selected: " + StudentList.Count(s => s.IsSelect) + " of " + StudentList.Count;
        }

        void StudentsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // ItemIndex matches StudentList because the rows are built from it in the same order.
            StudentList[e.ItemIndex].IsSelect = !StudentList[e.ItemIndex].IsSelect;
            ShowStudents();
        }

        [Obsolete]
        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            var selected = StudentList.Where(s => s.IsSelect).ToList();
            if (selected.Count == 0)
            {
                await DisplayAlert("", "Students not selected", "OK");
                return;
            }
            // Replaces the list set by the class page with only the ticked ids.
            Constants.SelStudents = string.Join(",", selected.Select(s => s.Student_Id));
            await Navigation.PushAsync(new HomeWorkCategoryPage());
        }
    }
}
