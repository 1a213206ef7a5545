/*
 * Lists classes with their attendance for the picker's date and lets the user choose one. The list
 * reloads each time the page appears and whenever a new date is selected. Choosing a row stores
 * its record in Constants.SelAttRecord before the second attendance page is pushed, so that shared
 * field carries the choice on.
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
    public partial class Attendance1PageNew : ContentPage
    {
        public Attendance1PageNew()
        {
            InitializeComponent();
            TitleLabel.Text = "Attendance - Classes";
        }

        /// <summary>
        /// Reloading here rather than in the constructor refreshes the list when the user comes
        /// back from the next page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GetClassList();
        }

        private async void GetClassList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // School, session, campus and course category come from the signed-in user; the last
            // argument is the literal "All".
            List<AttendanceBO> ClassList = await App.TodoManager.GetClassAttendanceListAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId,
                Constants.UserInfo.CampusId, Constants.UserInfo.CourseCategoryId, AttDatePicker.Date, "All");
            UserDialogs.Instance.HideLoading();
            if (ClassList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            grid.ItemsSource = ClassList;
        }

        private void AttDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetClassList();
        }

        private void OnChooseButtonClicked(object sender, EventArgs e)
        {
            // The button sits in a row template, so its binding context is that row's record; any
            // other context yields null and nothing happens.
            AttendanceBO rec = (sender as SfButton).BindingContext as AttendanceBO;
            if (rec != null)
            {
                Constants.SelAttRecord = rec;
                Navigation.PushAsync(new Attendance2PageNew());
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
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
