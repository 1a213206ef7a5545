/*
 * Shows fee receipts collected between two dates for the signed-in user's school. The page loads
 * today's collection when it is built, and the button handler reruns the same load with the two
 * pickers' dates. Each load checks connectivity, shows a blocking spinner around the service call,
 * and binds the returned paid list as receipt-number and amount rows.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Globalization;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class AdminFeeCollectedPage : ContentPage
    {
        public AdminFeeCollectedPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Today Fee Collection";
            // Both bounds are the current moment, so the range covers a single day; only the date
            // part reaches the service.
            GetTodayCollection(DateTime.Now, DateTime.Now);
        }

        private async void GetTodayCollection(DateTime FromDate, DateTime ToDate)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            // Dates are sent as yyyy/MM/dd with the invariant culture, so the slash separator
            // doesn't change with the device's regional settings.
            FeePaidDuesBO transaction = await App.TodoManager.GetManagementFeeCollListAsync(FromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), ToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();

            // A null result is reported with the same alert as a missing connection.
            if (transaction == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            List<Profile> customerDetails = new List<Profile>();
            foreach (FeePaidBO bO in transaction.PaidList)
            {
                customerDetails.Add(new Profile() { Name = bO.ReceiptNo, Text = bO.Amount });
            }
            grid.ItemsSource = customerDetails;
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {
            GetTodayCollection(FromDatePicker.Date, ToDatePicker.Date);
        }
    }
}
