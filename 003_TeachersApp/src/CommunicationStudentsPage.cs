/*
 * Loads and shows the students for one communication. The constructor starts an async fetch keyed
 * by the user's school and the shared `Constants.CommunicationId`, then binds the result to the
 * grid behind a loading overlay.
 */
using System;
using System.Collections.Generic;
using TeachersApp.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationStudentsPage : ContentPage
    {
        public CommunicationStudentsPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Students";
            // Not awaited, so the constructor returns before the grid is filled.
            GetCommunicationList();
        }
        private async void GetCommunicationList()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // `Constants.CommunicationId` is read here, so it must be set before this page is
            // created.
            List<eCommunicationView> studentsList = await App.TodoManager.GetCommStudentsListAsync(Constants.UserInfo.SchoolId, Constants.CommunicationId);
            dgrid.ItemsSource= studentsList;
            UserDialogs.Instance.HideLoading();
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When the safe area is disabled, the spacer keeps the height set in the XAML.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
