/*
 * Loads a student's fee dues from the service, shows them in a grid with a total, and hands the
 * same rows to the online payment page. The constructor starts the load without awaiting it. The
 * load splits the "Total Due" row from the rest: its Balance fills the total label, and the other
 * rows fill the grid and the StudentDuesList field that the pay button copies into Constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Connectivity;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentFeeDuePage : ContentPage
	{
		List<FeeDuesBO_New> StudentDuesList;
		public StudentFeeDuePage ()
		{
			InitializeComponent ();
			TitleLabel.Text = "Fee Due";
			menuListview.NavigationDrawer = navigationDrawer;
			// Runs as async void, so the page appears before the data arrives.
			GetFeeDueList();
		}

		private async void GetFeeDueList()
		{
			if (!CrossConnectivity.Current.IsConnected)
			{
				await DisplayAlert("Not Connected", "Please check internet connection", "OK");
				return;
			}
			Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading");
			FeePaidDuesBO_New FeePaidRecord = await App.TodoManager.GetFeePaidDuesNewAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
			List<Fee> dueslist = new List<Fee>();
			double dueamount=0.0;
			if (FeePaidRecord != null)
			{
				foreach (FeeDuesBO_New feeDues in FeePaidRecord.DuesList)
				{
					// Only the "Total Due" row sets dueamount; if several appear, the last one's
					// Balance wins.
					if (feeDues.FeeParticular != "Total Due")
					{
						dueslist.Add(new Fee { Dues = new FeeDue { FeeParticulars = feeDues.FeeParticular, DueDate = feeDues.DueDate, Fee = feeDues.Fee, Concession = feeDues.Concession, Fine = feeDues.Fine, PayableFee = feeDues.PayableFee, Paid = feeDues.Paid, Balance = feeDues.Balance } });
					}
					else
						dueamount = Convert.ToDouble(feeDues.Balance);
				}
				TotalDueLabel.Text = "Total Due: "  +dueamount.ToString();
			}
			// A null record is reported as a connection problem and leaves the grid unchanged.
			if (FeePaidRecord == null)
			{
				await DisplayAlert("Not Connected", "Please check internet connection", "OK");
			}
			else
			{
				
				grid.ItemsSource = dueslist;
			}
			if(FeePaidRecord!=null)
				StudentDuesList = FeePaidRecord.DuesList.Where(f => f.FeeParticular != "Total Due").ToList();
			
			Acr.UserDialogs.UserDialogs.Instance.HideLoading();
		}

		void BackButtonPressed(object sender, EventArgs e)
		{
			Navigation.PopAsync(true);
		}

		void OnlinePayButton_Clicked(object sender, EventArgs e)
		{
			// If the load has not finished or failed, an empty collection is passed on instead of
			// null.
			Constants.StudentDuesList = new System.Collections.ObjectModel.ObservableCollection<FeeDuesBO_New>(StudentDuesList ?? new List<FeeDuesBO_New>());
			Navigation.PushAsync(new StudentOnlinePayPage());
		}

		void ContentPage_SizeChanged(object sender, System.EventArgs e)
		{
			if (AppSettings.Instance.IsSafeAreaEnabled)
			{
				iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
			}
		}
	}
}
