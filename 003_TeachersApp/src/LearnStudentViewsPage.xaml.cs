/*
 * Shows one student's learn-view reports for a single communication. The constructor stores both
 * ids and starts the load without awaiting it. The load checks connectivity, shows a loading
 * dialog, fetches reports with the school id from Constants.UserInfo, and binds them to the grid.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AspNetCore.SignalR.Client;
using Acr.UserDialogs;
using TeachersApp.Models;
namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentViewsPage : ContentPage
    {
        /// <summary>
        /// Set in the constructor before the load starts, because GetTimeTableList reads both ids.
        /// </summary>
        int communicationId;
        int studentId;

        public LearnStudentViewsPage(int CommunicationId, int StudentId)
        {
            InitializeComponent();

            communicationId = CommunicationId;
            studentId = StudentId;

            this.TitleLabel.Text = "Learn Logs";
            this.menuListview.NavigationDrawer = this.navigationDrawer;

            // Runs as async void, so the constructor returns before the list arrives.
            GetTimeTableList();
        }

        async void GetTimeTableList()
        {
            if (CrossConnectivity.Current.IsConnected == false)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);

            List<StudentReport> list = await App.TodoManager.GetLearnViewsByStudentIdAsync(Constants.UserInfo.SchoolId, studentId, communicationId);

            // A null result is reported as a connection failure, but an empty list is still bound
            // and shows no rows.
            if (list == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                this.grid.ItemsSource = list;
            }

            // Reached from both branches of the null check.
            UserDialogs.Instance.HideLoading();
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
