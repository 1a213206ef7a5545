/*
 * Shows fee-payment records in a grid inside a page with a navigation drawer menu. The constructor
 * wires the menu list to the drawer and binds the grid. The back button pops the page, and size
 * changes set the iOS safe-area spacer height.
 */
using Acr.UserDialogs;
using Syncfusion.SfNavigationDrawer.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentFeePaidDetailsPage : ContentPage
	{
		#region Constructor
		public StudentFeePaidDetailsPage()
		{
			InitializeComponent();
			this.TitleLabel.Text = ("Paid Details");
			this.menuListview.NavigationDrawer = this.navigationDrawer;
			this.Fill_PaidDetails();
		}
		#endregion

		#region Methods
		private void Fill_PaidDetails()
		{
			UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

			// Binds the shared list itself rather than a copy, so the grid shows whatever it holds
			// when the page is built.
			this.grid.ItemsSource = Constants.PaidDetailsList;

			UserDialogs.Instance.HideLoading();
		}
		#endregion

		#region Events
		private void BackButtonPressed(System.Object sender, System.EventArgs e)
		{
			Navigation.PopAsync(true);
		}

		private void ContentPage_SizeChanged(object sender, EventArgs e)
		{
			// When safe area is disabled, the spacer keeps its height from the markup.
			if (AppSettings.Instance.IsSafeAreaEnabled)
			{
				iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
			}
		}
		#endregion
	}
}
