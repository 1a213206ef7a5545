/*
 * Lets the teacher pick one or more class sections for homework, collect their students, and hand
 * the choice to the next page through Constants. The constructor builds the controls and starts
 * loading the sections without waiting for them. Each tap toggles a section in SelectedList and
 * redraws the list as text rows with a check mark. On Next, students are requested one selected
 * section at a time and merged. The ids, names and students are then stored in Constants, and the
 * page opens either the student picker or the category page, depending on the switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Plugin.Connectivity;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public class HomeWorkClassPage : ContentPage
    {
        /// <summary>
        /// Rows are built from this list in order, so a tapped row's ItemIndex points straight at
        /// its entry here. The whole list is replaced when the load finishes.
        /// </summary>
        List<ClassIds> ClassList = new List<ClassIds>();
        /// <summary>
        /// Selection uses ClassIds equality through Contains and Remove. Unless ClassIds overrides
        /// Equals, that means the very objects held in ClassList.
        /// </summary>
        List<ClassIds> SelectedList = new List<ClassIds>();
        Label TitleLabel;
        ListView ClassesListView;
        Switch SpecificSwitch;
        Button NextButton;

        [Obsolete]
        public HomeWorkClassPage()
        {
            Title = "Classes";
            TitleLabel = new Label { Text = "Select the classes", FontSize = 18, FontAttributes = FontAttributes.Bold };
            ClassesListView = new ListView();
            ClassesListView.ItemTapped += ClassesListView_ItemTapped;
            SpecificSwitch = new Switch();
            NextButton = new Button { Text = "Next" };
            NextButton.Clicked += OnNextButtonClicked;
            Content = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    TitleLabel,
                    ClassesListView,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { new Label { Text = "Specific students:", VerticalOptions = LayoutOptions.Center }, SpecificSwitch }
                    },
                    NextButton
                }
            };
            // Fire-and-forget: the constructor returns before the sections arrive, so the list
            // starts out empty.
            GetClassList();
        }

        async void GetClassList()
        {
            // Connectivity is checked once, before loading. With no connection the list stays
            // empty, and Next then reports that no class is selected.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // A null reply becomes an empty list, so ShowClasses and taps never see null.
            ClassList = await App.TodoManager.GetHomeWorkClassSectionAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId) ?? new List<ClassIds>();
            UserDialogs.Instance.HideLoading();
            ShowClasses();
        }

        void ShowClasses()
        {
            // Rows are plain strings rebuilt on every change. For example, a selected entry with
            // LThree "A" and Ltwo "V" shows as "[x] A - V".
            ClassesListView.ItemsSource = ClassList.Select(c => (SelectedList.Contains(c) ? "[x] " : "[ ] ") + c.LThree + " - " + c.Ltwo).ToList();
        }

        void ClassesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = ClassList[e.ItemIndex];
            // Remove returns false when the item was not selected, so the first tap adds it and a
            // second tap removes it.
            if (!SelectedList.Remove(item))
            {
                SelectedList.Add(item);
            }
            ShowClasses();
        }

        [Obsolete]
        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            if (SelectedList.Count == 0)
            {
                await DisplayAlert("", "Class not selected", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            var students = new List<StudentReport>();
            // Sections are fetched one after another, each call awaited in turn. A null reply
            // counts as no students for that section.
            foreach (var section in SelectedList)
            {
                students.AddRange(await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId,
                    "All", "All", "Y", "Y", "Y", "", section.cls_id.ToString(), section.LthreeID, "Admission No|") ?? new List<StudentReport>());
            }
            UserDialogs.Instance.HideLoading();
            // Also reached when every section's reply was null.
            if (students.Count == 0)
            {
                await DisplayAlert("", "Students not found", "OK");
                return;
            }
            // The next pages read the choice from Constants: the class ids, their names and the
            // students, narrowed on HomeWorkStudentsPage when specific students are asked for.
            Constants.SelClsIds = string.Join(",", SelectedList.Select(c => c.cls_id).Distinct());
            // Names keep the order of selection, e.g. "A-V, B-V". Unlike the ids, they are not
            // made distinct.
            Constants.SelClsNames = string.Join(", ", SelectedList.Select(c => c.LThree + "-" + c.Ltwo));
            // Ids are joined with commas, e.g. "12,15,40". HomeWorkStudentsPage splits this string
            // again to filter its list.
            Constants.SelStudents = string.Join(",", students.Select(s => s.Student_Id));
            Constants.SpecificStudents = SpecificSwitch.IsToggled;
            if (Constants.SpecificStudents)
            {
                await Navigation.PushAsync(new HomeWorkStudentsPage());
            }
            else
            {
                await Navigation.PushAsync(new HomeWorkCategoryPage());
            }
        }
    }
}
