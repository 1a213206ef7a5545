/*
 * Shows fee dues as on one date: the constructor loads them for today and the button handler
 * reloads them for the picker's date. The service result feeds two places: its paid list becomes
 * receipt-number and amount rows in the grid, and the "Total Due" entry of its dues list fills the
 * total label.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Globalization;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;

namespace TeachersApp
{
    public partial class AdminFeeDuePage : ContentPage
    {
        public AdminFeeDuePage()
        {
            InitializeComponent();
            TitleLabel.Text = "As On Date Fee Dues";
            GetDueList(DateTime.Now);
        }

        private async void GetDueList(DateTime AsOnDate)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            string date = AsOnDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            // The same invariant yyyy/MM/dd string is passed as both range bounds, so the query
            // covers one date.
            FeePaidDuesBO dues = await App.TodoManager.GetManagementFeeDueListAsync(date, date, Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
            UserDialogs.Instance.HideLoading();

            if (dues == null || dues.PaidList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            grid.ItemsSource = dues.PaidList.Select(d => new Profile() { Name = d.ReceiptNo, Text = d.Amount }).ToList();
            // Only the first dues entry whose particular is exactly "Total Due" is used; with no
            // dues list or no such entry the label reads "Total Due: 0".
            FeeDuesBO total = dues.DuesList?.FirstOrDefault(d => d.FeeParticular == "Total Due");
            TotalDueLabel.Text = "Total Due: " + (total?.Balance ?? "0");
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
            GetDueList(AsOnDatePicker.Date);
        }
    }
}
