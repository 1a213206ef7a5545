/*
 * Lists GPS devices under the title "Buses" in a Syncfusion data grid, lets the user set each
 * device's StartStop flag, and sends all the flags back to the server. The constructor wires up
 * the toolbar items and a tap on NextButton, then starts GetClassList, which fills DeviceList and
 * binds it as the grid's source. The toolbar actions and the per-row switches all edit the same
 * DeviceList objects the grid shows. OnNextButtonClicked copies every entry into a GPS_Devices2
 * payload, posts it with SaveVehicleStatusAsync and shows the server's result text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.XForms.Buttons;
using Syncfusion.SfDataGrid.XForms;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffVehiclesPage : ContentPage
    {
        /// <summary>
        /// Shared by every handler on this page. It starts empty, is replaced by the fetched list,
        /// and becomes null if the fetch returns null.
        /// </summary>
        List<GPS_Devices> DeviceList = new List<GPS_Devices>();
        public StaffVehiclesPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Buses";
            // "Start" turns every device on and "Stop" turns every device off.
            this.ToolbarItems.Add(new ToolbarItem("Start", null, SelectAll, ToolbarItemOrder.Primary, 0));
            this.ToolbarItems.Add(new ToolbarItem("Stop", null, SelectNone, ToolbarItemOrder.Primary, 0));
            var nextTapGestureRecognizer = new TapGestureRecognizer();
            nextTapGestureRecognizer.Tapped += (s, e) =>
            {
                OnNextButtonClicked();
            };
            NextButton.GestureRecognizers.Add(nextTapGestureRecognizer);
            // GetClassList is async void, so the constructor returns before any data arrives and
            // the grid stays empty until the fetch completes.
            GetClassList();
        }
       
        /// <summary>
        /// Sets StartStop to true on every device, then calls grid.Refresh so the rows redraw with
        /// the new values.
        /// </summary>
        private void SelectAll()
        {
            if (DeviceList == null)
            {
                return;
            }
            foreach (var Rec in DeviceList)
            {
                if (Rec.StartStop==false)
                {
                    Rec.StartStop = true;
                }
            }
            grid.Refresh();

        }
        /// <summary>
        /// The mirror of SelectAll: clears StartStop on every device and then refreshes the grid.
        /// </summary>
        private void SelectNone()
        {
            if (DeviceList == null)
            {
                return;
            }
            foreach (var Rec in DeviceList)
            {
                if (Rec.StartStop == true)
                {
                    Rec.StartStop = false;
                }
            }
            grid.Refresh();
        }
     
        private async void GetClassList()
        {
            
            // Connectivity is checked before the loading dialog is shown, so returning early here
            // never leaves a spinner on screen.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            // A null result is reported as a connection problem and leaves DeviceList null, which
            // OnNextButtonClicked checks for later.
            DeviceList = await App.TodoManager.GetGPSDeviceListAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId,"");
            if (DeviceList == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                grid.ItemsSource = DeviceList;
            }
           
            // Runs on both branches; in the null case it runs only after the alert is dismissed.
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Each switch's BindingContext is its row's GPS_Devices. The matching DeviceList entry is
        /// found by DeviceId and takes the switch's new value. Any exception, such as a null
        /// NewValue, is swallowed and leaves the data unchanged.
        /// </summary>
        void ClassSwitch_Toggled(object sender, SwitchStateChangedEventArgs e)
        {
            try
            {
                var SelRecord = (sender as SfSwitch).BindingContext as GPS_Devices;
                if (SelRecord != null)
                {

                    GPS_Devices NewRow = DeviceList.Where(s => s.DeviceId == SelRecord.DeviceId).FirstOrDefault();
                    if (NewRow != null)
                    {
                        NewRow.StartStop = e.NewValue.Value;

                    }
                }

            }
            catch (Exception)
            {

            }
        }
        void OnBackButtonClicked(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Sends every device's current state, not only the ones that changed.
        /// </summary>
        async void OnNextButtonClicked()
        {
            if (DeviceList == null)
            {
                await DisplayAlert("", "Buses not found", "OK");
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }

            GPS_Devices DevRow = new GPS_Devices();
            // The request's result field carries the school id as text.
            DevRow.result = Constants.UserInfo.SchoolId.ToString();
            DevRow.DeviceList = new List<GPS_Devices2>();
            foreach (var rec in DeviceList)
            {
                DevRow.DeviceList.Add(new GPS_Devices2
                {
                    DeviceId = rec.DeviceId,
                    Device = rec.Device,
                    StartStop = rec.StartStop,
                    Status = rec.Status,
                    tDate = rec.tDate,
                    result = "",
                    Contact= rec.Contact
                });

            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            GPS_Devices Res = await App.TodoManager.SaveVehicleStatusAsync(DevRow);
            UserDialogs.Instance.HideLoading();
            // Only the exact text "success" counts as success; any other reply text is shown to
            // the user as the message.
            if (Res.result == "success")
            {
                await DisplayAlert("", "Buses information successfully sent.", "OK");
            }
            else
            {
                await DisplayAlert("", Res.result, "OK");
            }


        }
        void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops this page with animation.
            Navigation.PopAsync(true);
        }
        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When the safe area is enabled, the iOSSafeArea row is set to the configured height;
            // otherwise it is left unchanged.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = (GridLength)AppSettings.Instance.SafeAreaHeight;
            }
        }

        private void grid_SelectionChanged_1(object sender, GridSelectionChangedEventArgs e)
        {

        }
        private void grid_GridTapped(object sender, GridTappedEventArgs e)
        {

        }
    }
}
