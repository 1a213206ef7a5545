/*
 * Shows two fixed attendance rows in a grid and alerts the month of whichever row's button is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Mobile.DataGrid;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace TeachersApp
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            // Both rows are January, so either row's button alerts the same month.
            List<AttendanceBO> list = new List<AttendanceBO>();
            list.Add(new AttendanceBO() { Month = "January", AbsentDays = "100" });
            list.Add(new AttendanceBO() { Month = "January", AbsentDays = "200" });
            grid.ItemsSource = list;
        }

        private async void OnAttendanceButtonClicked(object sender, EventArgs e)
        {

               // The button's binding context is its row's CellData, whose Source is that row's
               // AttendanceBO; any other Source type gives null and no alert.
               var item = ((sender as Button).BindingContext as CellData).Source as AttendanceBO;
                if (item != null)
                {
                    await DisplayAlert("", item.Month, "OK");
                }
        }
    }
}
