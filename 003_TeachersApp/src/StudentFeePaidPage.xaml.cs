/*
 * Shows a student's paid fee receipts in a grid, with the total paid in a label, and opens a
 * details page for one receipt. The constructor starts the fetch. The fetched rows are turned into
 * Fee items, except the summary row, whose amount becomes the total. The details handler hands the
 * chosen receipt's particulars to the next page through shared state in Constants.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using TeachersApp.Models;
using ImageCircle.Forms.Plugin.Abstractions;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.Buttons;
using Syncfusion.SfNavigationDrawer.XForms;
using Acr.UserDialogs;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;

namespace TeachersApp
{
		[XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class StudentFeePaidPage : ContentPage
    {
        public StudentFeePaidPage()
		{
						// InitializeComponent creates the named XAML elements, so it must run
						// before TitleLabel, menuListview or grid are used.
						InitializeComponent();
						TitleLabel.Text = "Fee Receipts";
						menuListview.NavigationDrawer = navigationDrawer;
						// GetFeePaidList is async void, so the constructor returns before the list
						// arrives.
						GetFeePaidList();

		}

		private async void GetFeePaidList()
		{
						if (!CrossConnectivity.Current.IsConnected)
						{
										await DisplayAlert("Not Connected", "Please check internet connection", "OK");
										return;
						}
						// The loading overlay is shown only after the connectivity check passes,
						// and it is hidden at the end whichever way the result turns out.
						UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
						var feelist = await App.TodoManager.GetFeePaidDuesAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId);
						var tempList = new List<Fee>();

						double TotalPaid = 0;
						if (feelist != null)
						{

										foreach (var paid in feelist.PaidList)
										{
														// A row whose ReceiptNo is "Total Paid" sets the
														// label rather than the grid. For example, rows R1,
														// R2 and "Total Paid" with Amount 500 give two grid
														// rows and the text "Total Paid: 500".
														if (paid.ReceiptNo != "Total Paid")
														{
																		FeePaid data = new FeePaid();
																		data.ReceiptNo = paid.ReceiptNo;
																		data.ReceiptDate = paid.ReceiptDate;
																		data.Amount = paid.Amount;
																		data.ModeofPayment = paid.ModeofPayment;
																		data.ChequeNo = paid.ChequeNo;
																		data.ChequeDate = paid.ChequeDate;
																		data.BankName = paid.BankName;
																		data.ReceivedFrom = paid.ReceivedFrom;
																		data.PaidParticulars = paid.PaidParticulars;
																		tempList.Add(new Fee { Paid = data });

														}
														else
														{
																		TotalPaid = Convert.ToDouble(paid.Amount);
														}

										}
										TotalPaidLabel.Text = "Total Paid: " + TotalPaid.ToString();
						}
						// A null result is reported as a connection problem, and the grid keeps
						// whatever it showed before.
						if (feelist == null)
						{
										await DisplayAlert("Not Connected", "Please check internet connection", "OK");
						}
						else
						{
										grid.ItemsSource = tempList;
						}

						UserDialogs.Instance.HideLoading();
		}

		void BackButtonPressed(System.Object sender, System.EventArgs e)
		{

						Navigation.PopAsync(true);
		}
		void ContentPage_SizeChanged(System.Object sender, System.EventArgs e)
		{
						if (AppSettings.Instance.IsSafeAreaEnabled)
						{
										iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;

						}
		}

		async void DetailsButton_Clicked(System.Object sender, System.EventArgs e)
		{
						// Each row button's BindingContext is that row's Fee, and every Fee built
						// above has Paid set.
						var selectedLeave = (sender as SfButton).BindingContext as Fee;
						if(selectedLeave != null)
						{
										if (selectedLeave.Paid.PaidParticulars != null)
										{
														// An empty particulars list raises an alert, while a
														// null list does nothing.
														if (selectedLeave.Paid.PaidParticulars.Count == 0)
														{
																		await DisplayAlert("Not Found", "Fee Paid Details data not found", "OK");
														}
														else
														{
																		Constants.PaidDetailsList = selectedLeave.Paid.PaidParticulars;
																		await Navigation.PushAsync(new StudentFeePaidDetailsPage());
														}


										}

						}
		}
    }
}
