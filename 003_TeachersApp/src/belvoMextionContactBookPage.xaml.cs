/*
 * Lets the user choose classes and see their SMS contacts. On construction the page loads the
 * class list into ClassGrid. Each select tap toggles a class in SelClasses and writes the chosen
 * ids and names to Constants.SelClsIds and SelClsNames. It then reloads the contacts of every
 * chosen class in one call. Next opens the message page only when at least one class is chosen.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class belvoMextionContactBookPage : ContentPage
    {
        /// <summary>
        /// Holds the selected classes in tap order, which also orders the comma lists in Constants.
        /// </summary>
        List<ClassIds> SelClasses = new List<ClassIds>();

        public belvoMextionContactBookPage()
        {
            InitializeComponent();
            TitleLabel.Text = "SMS - Contacts";
            // The method is async void, so the constructor returns before the classes arrive.
            GetClassList();
        }

        private async void GetClassList()
        {
            UserDialogs.Instance.ShowLoading("Loading");
            List<ClassIds> classes = await App.TodoManager.GetHomeWorkClassAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId);
            UserDialogs.Instance.HideLoading();
            // A null result is reported as no connection. An empty list just shows an empty grid.
            if (classes == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            ClassGrid.ItemsSource = classes;
        }

        async void OnSelectButtonClicked(object sender, EventArgs e)
        {
            // The tapped button's BindingContext is taken as its class row. Any other context is
            // ignored.
            ClassIds classRec = (sender as Button).BindingContext as ClassIds;
            if (classRec == null)
            {
                return;
            }
            // Tapping the same row's item again removes it, so each tap toggles that class.
            if (SelClasses.Contains(classRec))
            {
                SelClasses.Remove(classRec);
            }
            else
            {
                SelClasses.Add(classRec);
            }
            // For example, cls_id 4 then 7 gives "4,7". With nothing selected, both strings become
            // empty.
            Constants.SelClsIds = string.Join(",", SelClasses.Select(c => c.cls_id));
            Constants.SelClsNames = string.Join(",", SelClasses.Select(c => c.LThree));

            List<StudentReport> contacts = new List<StudentReport>();
            // With no class chosen, the fetch is skipped and the grid and label are cleared.
            if (SelClasses.Count > 0)
            {
                UserDialogs.Instance.ShowLoading("Loading");
                // A null result counts as zero contacts.
                contacts = await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.SMS_BranchId,
                    "All", "All", "Y", "Y", "Y", "", Constants.SelClsIds, 0, "Admission No") ?? new List<StudentReport>();
                UserDialogs.Instance.HideLoading();
            }
            ContactsGrid.ItemsSource = contacts;
            // For example, names "A,B" with 30 students show "A,B: 30 contacts".
            ContactsLabel.Text = SelClasses.Count == 0 ? "" : Constants.SelClsNames + ": " + contacts.Count.ToString() + " contacts";
        }

        async void OnNextButtonClicked(object sender, EventArgs e)
        {
            if (SelClasses.Count == 0)
            {
                await DisplayAlert("Alert", "Class not selected", "OK");
                return;
            }
            await Navigation.PushAsync(new belvoMextionMsgPage());
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // The iOS spacer takes the safe-area height only when that setting is on.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
