using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Globalization;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class AdminStoreCollectedPage : ContentPage
    {
        public AdminStoreCollectedPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Today Store Collection";
            // Both bounds are the current time, so the first load covers only today; the call is
            // not awaited, so the constructor returns before the data arrives.
            GetTodayCollection(DateTime.Now,DateTime.Now);
        }
        private async void GetTodayCollection(DateTime FromDate,DateTime ToDate)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // The invariant culture keeps the "yyyy/MM/dd" format the same whatever the device's
            // locale is.
            FeePaidDuesBO transaction = await App.TodoManager.GetManagementStoreCollListAsync(FromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), ToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();

            // On a null result the grid keeps whatever it showed before.
            if (transaction != null)
            {
                List<Profile> customerDetails = new List<Profile>();
                foreach (FeePaidBO bO in transaction.PaidList)
                {
                    // Name holds the receipt number and Text holds the amount as a string.
                    customerDetails.Add(new Profile() { Name = bO.ReceiptNo, Text = bO.Amount.ToString() });
                }
                grid.ItemsSource = customerDetails;
            }

        }
        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight; ;
            }
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {
            GetTodayCollection(FromDatePicker.Date, ToDatePicker.Date);
        }
    }
}
