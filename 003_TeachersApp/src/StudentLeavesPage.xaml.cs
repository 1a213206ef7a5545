using Acr.UserDialogs;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentLeavesPage : ContentPage
    {
        public StudentLeavesPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Leave History";
            menuListview.NavigationDrawer = this.navigationDrawer;
            // GetLeaveList is async void and not awaited, so the constructor returns before the
            // list arrives and the grid is filled later.
            GetLeaveList();

        }

        private async void GetLeaveList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                // Returning here needs no HideLoading because the overlay has not been shown yet.
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            List<TeachersApp.Models.apply_leave> leavelist = await App.TodoManager
                   .GetStudentLeavesAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CourseCategoryId);

            List<Leave> LeaveList = new List<Leave>();
            if (leavelist != null)
            {
                foreach (TeachersApp.Models.apply_leave res in leavelist)
                {
                    LeaveList.Add(new Leave
                    {
                        LeaveReq = new LeaveDetails
                        {
                            LeaveId = res.leave_Id,
                            StudentId = res.student_id,
                            ParentName = res.parentName,
                            Mobile = res.mobileNo,
                            Description = res.description,
                            FromDate = res.leaveFromDate.ToString("dd/MMM/yyyy"),
                            ToDate = res.leaveToDate.ToString("dd/MMM/yyyy"),
                            approved = res.approved,
                            requestStatus = res.requestStatus,
                            requestDate = res.requestDate.ToString("dd/MMM/yyyy HH:mm")
                        }
                    });
                }
            }

            // Only null is treated as failure; an empty list still binds an empty grid.
            if (leavelist == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                grid.ItemsSource = LeaveList;
            }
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
