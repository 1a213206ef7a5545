/*
 * Lists the students of the classes in Constants.SelClsIds for the user's campus and opens a
 * two-way communication page for the student tapped. The constructor starts the fetch without
 * awaiting it. The tapped student reaches the next page through Constants.SelStudentRecord.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Communication2WayStudentsPage : ContentPage
	{
		private int CampusId;
		private List<StudentReport> StudentList;
		public Communication2WayStudentsPage()
		{
			InitializeComponent();
			TitleLabel.Text = "Students";
			if (Constants.UserInfo != null)
			{
				// Without user info, CampusId keeps its default of 0.
				CampusId = Constants.UserInfo.CampusId;      
			}
			GetClassList();
		}

		private async void GetClassList()
		{
			if (!CrossConnectivity.Current.IsConnected)
			{
				await DisplayAlert("Not Connected", "Please check internet connection", "OK");
				return;
			}
			UserDialogs.Instance.ShowLoading("Loading", MaskType.None);

			// The last argument joins a sort label and the category id with a pipe; for example,
			// category 3 gives "Admission No|3".
			StudentList = await App.TodoManager.GetHomeWorkStudentsFastAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, CampusId, "All", "All", "Y", "Y", "Y", "", Constants.SelClsIds, 0, "Admission No|"+ Constants.CategoryId.ToString());
			if (StudentList != null)
			{
				foreach (var std in StudentList)
				{
					// Course is overwritten in place so each row shows class and section together,
					// such as "V - A".
					std.Course = std.Course + " - " + std.Section;
					std.IsSelect = true;
				}
				ExamNameLabel.Text = "No of Students: " + StudentList.Count.ToString();
				grid.ItemsSource = StudentList;
			}
			else
			{
				// A null list is reported as a connection failure.
				await DisplayAlert("Not Connected", "Please check internet connection", "OK");
			}

			UserDialogs.Instance.HideLoading();
		}

		void OnSelectButtonClicked(object sender, EventArgs e)
		{
			// The button's binding context is the StudentReport of its row.
			StudentReport Student = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as StudentReport;
			if (Student!= null)
			{
				Constants.SelStudentRecord = Student;
				Navigation.PushAsync(new CommunicationView2WayPage());				
			}
		}

		private void BackButtonPressed(object sender, EventArgs e)
		{
		}

		private void ContentPage_SizeChanged(object sender, EventArgs e)
		{
			if (AppSettings.Instance.IsSafeAreaEnabled)
			{
				// The spacer height is updated only when the safe-area setting is on.
				iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
			}
		}
	}
}
