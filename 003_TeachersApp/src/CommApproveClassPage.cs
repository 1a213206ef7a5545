/*
 * Code-built page with a class list on top and, below it, the items of the tapped class. In report
 * card mode the classes come from the section list and the items are students, whose tap opens
 * StudentsExamsPage. Otherwise the classes are those with communications awaiting approval and the
 * items are those unapproved communications, whose tap opens the preview. Each appearance reloads
 * the classes and, if the previous selection is still listed, its items; choices reach the next
 * page through Constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public class CommApproveClassPage : ContentPage
    {
        /// <summary>
        /// The lists bound to the views hold display strings, so these typed lists, kept in the
        /// same order, are what tap indexes map back to.
        /// </summary>
        List<ClassIds> ClassList = new List<ClassIds>();
        List<eCommunicationView> CommunicationList = new List<eCommunicationView>();
        List<StudentReport> StudentList = new List<StudentReport>();
        /// <summary>
        /// Kept across appearances so that the selection can be restored after returning from a
        /// pushed page.
        /// </summary>
        ClassIds SelClass;
        Label TitleLabel;
        ListView ClassesListView;
        Label ClassLabel;
        ListView ItemsListView;

        public CommApproveClassPage()
        {
            // The admin's report card list shares this page: a class, then its students.
            Title = Constants.IsAdminResults ? "Report Card" : "Approve";
            TitleLabel = new Label { Text = Title, FontSize = 18, FontAttributes = FontAttributes.Bold };
            ClassesListView = new ListView();
            ClassesListView.ItemTapped += ClassesListView_ItemTapped;
            ClassLabel = new Label { FontAttributes = FontAttributes.Bold };
            ItemsListView = new ListView();
            ItemsListView.ItemTapped += ItemsListView_ItemTapped;
            Content = new StackLayout { Padding = 10, Children = { TitleLabel, ClassesListView, ClassLabel, ItemsListView } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GetClassList();
        }

        async void GetClassList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            if (Constants.IsAdminResults)
            {
                ClassList = await App.TodoManager.GetHomeWorkClassSectionAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            }
            else
            {
                ClassList = await App.TodoManager.GetHomeWorkClassSectionApproveAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            }
            // A null reply is treated as no classes.
            ClassList = ClassList ?? new List<ClassIds>();
            ClassesListView.ItemsSource = ClassList.Select(c => c.LThree + " - " + c.Ltwo).ToList();
            UserDialogs.Instance.HideLoading();
            // The old selection is matched by LthreeID; when it is gone, the items are cleared,
            // and the label shows the empty message only if there are no classes at all.
            if (SelClass != null && ClassList.Any(c => c.LthreeID == SelClass.LthreeID))
            {
                GetItemsList();
            }
            else
            {
                ClassLabel.Text = ClassList.Count == 0 ? "Nothing waiting for approval" : "";
                ItemsListView.ItemsSource = null;
            }
        }

        void ClassesListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // ItemIndex maps straight into ClassList because the displayed strings were built from
            // it in order.
            SelClass = ClassList[e.ItemIndex];
            GetItemsList();
        }

        async void GetItemsList()
        {
            ClassLabel.Text = "Class: " + SelClass.LThree + " - " + SelClass.Ltwo;
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            if (Constants.IsAdminResults)
            {
                // The filter arguments are passed as literals, and a null reply becomes an empty
                // list.
                StudentList = await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId,
                    "All", "All", "Y", "Y", "Y", "", SelClass.cls_id.ToString(), SelClass.LthreeID, "Admission No|") ?? new List<StudentReport>();
                ItemsListView.ItemsSource = StudentList.Select(s => s.Admission_No + " " + s.Student_Name).ToList();
            }
            else
            {
                // Course holds comma-separated names written LThree-Ltwo without spaces; e.g.
                // Course "V-A, VI-B" with LThree "VI" and Ltwo "B" splits into "V-A" and " VI-B",
                // and the trimmed "VI-B" keeps the entry.
                CommunicationList = (await App.TodoManager.GetSentListNotApproveAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, 0, SelClass.cls_id.ToString()) ?? new List<eCommunicationView>())
                    .Where(c => c.Course.Split(',').Any(n => n.Trim() == SelClass.LThree + "-" + SelClass.Ltwo)).ToList();
                // Each row joins category, title, employee, the time as dd/MM HH:mm, and the
                // student count.
                ItemsListView.ItemsSource = CommunicationList.Select(c => c.category + ": " + c.title + " | " + c.employee + " | " + c.tdate.ToString("dd/MM HH:mm") + " | Students: " + c.NoofStudents).ToList();
            }
            UserDialogs.Instance.HideLoading();
        }

        [Obsolete]
        void ItemsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (Constants.IsAdminResults)
            {
                // StudentsExamsPage reads the student's class from Mother_Name and section from
                // Father_Name.
                var student = StudentList[e.ItemIndex];
                student.Mother_Name = SelClass.cls_id.ToString();
                student.Father_Name = SelClass.LthreeID.ToString();
                Constants.SelStudentResultRecord = student;
                Constants.SelCampusId = Constants.UserInfo.CampusId;
                Navigation.PushAsync(new StudentsExamsPage());
            }
            else
            {
                // The communication's id, its category id and the category number looked up from
                // that id are stored with NotApprove set before the preview is pushed.
                var communication = CommunicationList[e.ItemIndex];
                Constants.CommunicationId = communication.communication_id;
                Constants.CategoryId = communication.category_Id;
                Constants.CategoryNo = Constants.GetCategoryNo_By_Id(communication.category_Id);
                Constants.NotApprove = true;
                Navigation.PushAsync(new CommunicationPreviewPage());
            }
        }
    }
}
