/*
 * Code-behind for a fee-payment page. The constructor adds two toolbar items that both open the
 * same popup, and that popup closes itself from its FilterButton. OnAppearing labels the pay
 * button according to StudentAPIService.StudentTC. Payment options are rows built by
 * CreatePaymentOptionTemplate: tapping a row checks its radio button, and a radio button that
 * becomes checked turns its displayed text into viewmodel.PaymentType. Styles and the radio group
 * key are looked up by FindStaticResource, which tries the page's resources before the
 * application's.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfComboBox.XForms;
using Syncfusion.XForms.Buttons;
using TeachersApp.Helpers;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentOnlinePayPage : ContentPage
	{
		public StudentOnlinePayPage()
		{
			InitializeComponent();
			var Color = (Xamarin.Forms.Color)Application.Current.Resources["StatutoryBackground"];
			NavigationPage.SetBackButtonTitle(this, "");
			this.Title = "PAY FEES";
			NavigationPage.SetHasNavigationBar(this, false);
			ToolbarItem NotificationMenuItem = new ToolbarItem
			{
				Text = "Notification",
				IconImageSource = "NotificationIcons.png",

			};
			NotificationMenuItem.Clicked += NotificationButton_Clicked;
			this.ToolbarItems.Add(NotificationMenuItem);
			ToolbarItem NotificationFilterMenuItem = new ToolbarItem
			{
				Text = "Filter",
				IconImageSource = "FilterIcons.png",
				Order = ToolbarItemOrder.Secondary
			};
			NotificationFilterMenuItem.Clicked += FilterButton_Clicked;
			this.ToolbarItems.Add(NotificationFilterMenuItem);
		}
		private void FilterButton_Clicked(object sender, EventArgs e)
		{
			try
			{
				var popup = new ParentClass.NoticeBoardPopups();

				// The close handler is attached before the popup is pushed. It pops only when the
				// button text is "Reset" or "Close", so any other text leaves the popup open.
				popup.FilterButton.Clicked += async delegate
				{
					if (popup.FilterButton.Text == "Reset" || popup.FilterButton.Text == "Close")
					{

						await Navigation.PopPopupAsync();
					}


				};
				Navigation.PushPopupAsync(popup);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Catch in Searchbuttonclicked" + ex.Message);
			}
		}
		private void NotificationButton_Clicked(object sender, EventArgs e)
		{
			try
			{
				var popup = new ParentClass.NoticeBoardPopups();

				// Same close rule as the filter popup: only "Reset" or "Close" pops it.
				popup.FilterButton.Clicked += async delegate
				{
					if (popup.FilterButton.Text == "Reset" || popup.FilterButton.Text == "Close")
					{

						await Navigation.PopPopupAsync();
					}


				};
				Navigation.PushPopupAsync(popup);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Catch in Searchbuttonclicked" + ex.Message);
			}
		}
		protected override void OnAppearing()
		{
			// Any non-empty StudentTC gives "Proceed". Null or empty gives "Pay Now".
			if (!string.IsNullOrEmpty(StudentAPIService.StudentTC))
			{
				BookingNowBtn.Text = "Proceed";
			}
			else
				BookingNowBtn.Text = "Pay Now";
		}

		void CommonTemplate_Tapped(object sender, System.EventArgs e)
		{
			Grid values = (Grid)sender;
			// The named element "inputType" is tried first. Rows from CreatePaymentOptionTemplate
			// have no names, so the first SfRadioButton child is used instead. Checking it raises
			// StateChanged.
			SfRadioButton checkbox = (SfRadioButton)((Grid)sender).FindByName("inputType") ?? values.Children.OfType<SfRadioButton>().FirstOrDefault();
			checkbox.IsChecked = true;
		}

		public void SfRadioButton_StateChanged(object sender, StateChangedEventArgs e)
		{
			// Only the change to checked matters. The false event from the radio button being
			// unchecked in the same group is ignored.
			if (e.Value)
			{
				SfRadioButton checkbox = sender as SfRadioButton;

				// Text must match exactly, or PaymentType is left unchanged. For example, "Debit
				// Card" becomes "DebitCard", while "Other Wallets" keeps its space.
				if (checkbox.Text == "Debit Card")
					viewmodel.PaymentType = "DebitCard";
				else if (checkbox.Text == "Credit Card")
					viewmodel.PaymentType = "CreditCard";
				else if (checkbox.Text == "Net Banking")
					viewmodel.PaymentType = "NetBanking";
				else if (checkbox.Text == "Other Wallets")
					viewmodel.PaymentType = "Other Wallets";

			}
		}

		private DataTemplate CreatePaymentOptionTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					ColumnSpacing = 0,
					RowSpacing = 0
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				// A fixed 16-unit second row holds the separator, which sits at its bottom.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

				var tapGesture = new TapGestureRecognizer();
				tapGesture.Tapped += CommonTemplate_Tapped;
				grid.GestureRecognizers.Add(tapGesture);

				var radioButton = new SfRadioButton
				{
					Margin = new Thickness(8, 12, 8, 0),
					GroupKey = (SfRadioGroupKey)FindStaticResource("PaymentOptionGroup"),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Style = (Style)FindStaticResource("RadioButtonStyle")
				};
				Grid.SetRow(radioButton, 0);
				radioButton.StateChanged += SfRadioButton_StateChanged;
				// Each row's label comes from the bound item's PaymentMode, which is the text that
				// SfRadioButton_StateChanged matches.
				radioButton.SetBinding(SfRadioButton.TextProperty, "PaymentMode");
				grid.Children.Add(radioButton);

				var separator = new BoxView
				{
					HeightRequest = 1,
					Style = (Style)FindStaticResource("BoxViewStyleOnline"),
					VerticalOptions = LayoutOptions.End
				};
				Grid.SetRow(separator, 1);
				grid.Children.Add(separator);

				return grid;
			});
		}

		private object FindStaticResource(string key)
		{
			// The application dictionary's indexer throws when neither dictionary has the key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
