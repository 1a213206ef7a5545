/*
 * Lists exam schedules for the user's course category, campus and school in a grid, and starts
 * marks entry for the one chosen. Loading begins from the constructor without waiting. A null
 * reply is shown as a connection error and leaves the grid empty. Choosing a row stores it in
 * Constants.SelExamSchRecord, clears SelExamClassRecord and opens MarksEntryExamClassPage.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Syncfusion.XForms.Buttons;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarksEntryExamsPage : ContentPage
    {
        public MarksEntryExamsPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Marks Entry - Exams";
            GetExamList();
        }

        private async void GetExamList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            List<exam_schedule_master> ExamList = await App.TodoManager.GetExamsMasterAsync(Constants.UserInfo.CourseCategoryId, Constants.UserInfo.CampusId, Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();
            if (ExamList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            grid.ItemsSource = ExamList;
        }

        private void OnChooseButtonClicked(object sender, EventArgs e)
        {
            // The record comes from the button's BindingContext. If that context is not an
            // exam_schedule_master, the cast yields null and the tap is ignored.
            exam_schedule_master rec = (sender as SfButton).BindingContext as exam_schedule_master;
            if (rec != null)
            {
                Constants.SelExamSchRecord = rec;
                // Cleared so that a class picked for an earlier exam is not carried into the next
                // page.
                Constants.SelExamClassRecord = null;
                Navigation.PushAsync(new MarksEntryExamClassPage());
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // Only when the setting is on does the spacer take the stored safe-area height;
            // otherwise it keeps its layout height.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
