/*
 * Shows the classes for the exam schedule chosen earlier and lets the user pick one for marks
 * entry. The constructor reads the schedule, term and campus from the shared Constants state, then
 * starts an asynchronous query whose result fills the grid. Choosing a row stores that class in
 * Constants.SelExamClassRecord and opens the status page; the Next button reuses that stored
 * choice.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using TeachersApp.Models;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarksEntryExamClassPage : ContentPage
    {
        /// <summary>
        /// These stay zero when no exam record or user info is set, and are passed to the class
        /// query as they are.
        /// </summary>
        int exam_schedule_id = 0;
        int TermId = 0, CampusId = 0;

        List<ClassIds> ExamClassList;



        public MarksEntryExamClassPage()
        {
            InitializeComponent();

            TitleLabel.Text = "Marks Entry - Course";

            if (Constants.SelExamSchRecord != null)
            {
                ExamNameLabel.Text = Constants.SelExamSchRecord.exam_name;
                exam_schedule_id = Constants.SelExamSchRecord.exam_schedule_id;
                TermId = Constants.SelExamSchRecord.TermID;
            }

            if (Constants.UserInfo != null)
            {
                CampusId = Constants.UserInfo.CampusId;
            }

            // The load is started without being awaited, so the constructor returns before the
            // grid fills; the loading mask covers the wait.
            GetExamClassList();
        }

        private async void GetExamClassList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            ExamClassList = await App.TodoManager.GetExamClassesAsync(exam_schedule_id, Constants.UserInfo.StudentId, TermId, CampusId, Constants.UserInfo.SchoolId);

            grid.ItemsSource = ExamClassList;

            UserDialogs.Instance.HideLoading();
        }

        private void OnChooseButtonClicked(object sender, EventArgs e)
        {
            // Each row's button is bound to its ClassIds item, so the chosen record comes from the
            // button's BindingContext; a null result skips navigation.
            ClassIds rec = (sender as SfButton).BindingContext as ClassIds;

            if (rec != null)
            {
                Constants.SelExamClassRecord = rec;
                Navigation.PushAsync(new MarksEntryStatusPage());
            }
        }

        //
        // Back Button Event Handler
        //


        private void OnBackButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MarksEntryExamsPage());
        }


        //Click event for Next button
        async private void OnNextButtonClicked(object sender, EventArgs e)
        {
            // Depends on a record stored earlier by the choose button.
            if (Constants.SelExamClassRecord != null)
            {
                Navigation.PushAsync(new MarksEntryStatusPage());
            }
            else
            {
                await DisplayAlert("", "Class not selected", "OK");
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }


        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            //if the device is iPhone X , height of the safeArea will be updated.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                // Sets the spacer height from app settings only when the safe area flag is on.
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

    }
}
