using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentCalendarPage : ContentPage
    {
        /// <summary>
        /// Stays null until a load succeeds, and remains null when offline or when the fetch
        /// returns null; the switch handler checks for this.
        /// </summary>
        List<Models.SchoolCalendarBO> CalendarList;
        public StudentCalendarPage()
        {
            InitializeComponent();
            TitleLabel.Text = "School Calendar";
            menuListview.NavigationDrawer = navigationDrawer;
            if (Xamarin.Forms.Device.Idiom != TargetIdiom.Phone)
            {
                grid.Columns[0].Width = 200;
            }
            // Not awaited, so the page appears before the data arrives.
            GetCalendarList();
        }

        async void GetCalendarList()
        {
            // This check comes before ShowLoading, so the early return leaves no loading dialog to
            // hide.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading");
            CalendarList = await App.TodoManager.GetSchoolCalendarListAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId, Constants.UserInfo.ClassId, Constants.UserInfo.LFourId, Constants.UserInfo.CampusId, Constants.UserInfo.SessionId);
            if (CalendarList == null)
            {
                await DisplayAlert("Not Found", "Calendar information not found", "OK");
            }
            else
            {
                // Compares against midnight today, so entries dated today still pass the filter.
                grid.ItemsSource = CalendarList.Where(c => c.CDate >= DateTime.Now.Date).ToList();
            }
            UserDialogs.Instance.HideLoading();
        }

        private async void FullSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (CalendarList == null)
            {
                await DisplayAlert("Not Found", "Calendar information not found", "OK");
                return;
            }

            grid.ItemsSource = null;
            if (FullSwitch.IsToggled)
            {
                grid.ItemsSource = CalendarList;
            }
            else
            {
                grid.ItemsSource = CalendarList.Where(c => c.CDate >= DateTime.Now.Date).ToList();
            }

            // Recomputes column widths for the newly bound rows.
            grid.GridColumnSizer.Refresh(true);
        }

        void BackButtonPressed(Object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                // Reapplies the safe-area height on each resize while the setting is enabled.
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
