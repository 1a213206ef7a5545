using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using TeachersApp.Models;


namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LeaveApprovePage : ContentPage
	{
		public LeaveApprovePage()
		{
			InitializeComponent();
			TitleLabel.Text = "Leave Requests";
			// GetLeaveList is async void, so the constructor returns at once and the grid fills in
			// later, when the fetch completes.
			GetLeaveList();
		}     

        private async void GetLeaveList()
        {
            // This check comes before ShowLoading, so returning here leaves no loading dialog to
            // hide.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            var leaveList = await App.TodoManager.GetLeaveRequestsAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CourseCategoryId);
            List<Leave> Leaves = new List<Leave>();
            if (leaveList != null)
            {
                foreach (var leaveReq in leaveList)
                {
                    Leaves.Add(new Leave()
                    {
                        LeaveReq = new LeaveDetails()
                        {

                            LeaveId = leaveReq.leave_Id,
                            StudentId = leaveReq.student_id,
                            StudentName = leaveReq.studentName,
                            Course = leaveReq.course,
                            ParentName = leaveReq.parentName,
                            Mobile = leaveReq.mobileNo,
                            Description = leaveReq.description,
                            FromDate = leaveReq.leaveFromDate.ToString("dd/MMM/yyyy"),
                            ToDate = leaveReq.leaveToDate.ToString("dd/MMM/yyyy")
                        }
                    });
                }
            }
            // A null result leaves the grid's previous items in place instead of clearing them.
            if (leaveList != null)
            {
                this.grid.ItemsSource = Leaves;
            }
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }

        private void ModelPage_Disappearing(object sender, EventArgs e)
        {
            if (Constants.LeaveRequest == null)
            {
                GetLeaveList();
            }
        }

        private void BackButtonPressed(object sender, EventArgs e)
		{
			Navigation.PopAsync(true);
		}

		//To move padding away from the notch in some devices
		void ContentPage_SizeChanged(object sender, EventArgs e)
		{
			if (AppSettings.Instance.IsSafeAreaEnabled)
			{
				iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
			}
		}

		private async void DetailsButton_Clicked(object sender, EventArgs e)
		{
			// The button's BindingContext is the Leave bound to its grid row.
			var leaveReq = ((sender as Syncfusion.XForms.Buttons.SfButton).BindingContext) as Leave;
			if (leaveReq != null)
			{
				if (leaveReq.LeaveReq == null)
				{
					await DisplayAlert("Not Found", "Leave data not found", "OK");
				}
				else
				{
					Constants.LeaveRequest = leaveReq.LeaveReq;
					var leavePage = new LeaveApprovePage2();
					// This handler is what triggers the reload check once the modal page closes.
					leavePage.Disappearing += new EventHandler(ModelPage_Disappearing);
					Navigation.PushModalAsync(leavePage);


				}
			}
		}
	}
}
