using ImageCircle.Forms.Plugin.Abstractions;

using OctaneApp.Services;

using Rg.Plugins.Popup.Extensions;

using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.ListView;

using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.Models.OnlineTest;
using TeachersApp.Services;
using TeachersApp.Services.Chat;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Button = Syncfusion.XForms.Buttons.SfButton;
using Notification = TeachersApp.Models.Chat.Notification;

namespace TeachersApp
{
	public partial class CommunicationViewHWPage : ContentPage
	{
		/// <summary>
		/// Builds the view for one attachment with no data of its own. Every binding resolves
		/// against the item set as its BindingContext.
		/// </summary>
		private View CreateContentTypeItemView ()
		{
			var grid = new Grid
			{
				WidthRequest = 80d,
				BackgroundColor = Color.FromHex ("#F0F0F0")
			};

			var chapterButton = new Button
			{
				CornerRadius = new Thickness (4d)
			};
			chapterButton.SetBinding (Button.TextProperty, "content_type");
			chapterButton.Clicked += ChapterButton_OnClicked;

			var contentLayout = new StackLayout
			{
				Spacing = 8d,
				Padding = new Thickness (0d, 12d)
			};

			var contentImage = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				WidthRequest = 32d,
				HeightRequest = 32d
			};
			contentImage.SetBinding (Image.SourceProperty, "content_ext");
			contentLayout.Children.Add (contentImage);

			var contentLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Center
			};
			contentLabel.SetDynamicResource (Label.TextColorProperty, "Gray-White");
			// -1 is the Label's unset LineHeight, so only Android gets the 1.25 line-height
			// multiple.
			contentLabel.LineHeight = Device.RuntimePlatform == Device.Android ? 1.25d : -1d;

			object fontFamily;
			// Look up the font in the page's resources first, then in the application's. If
			// neither has it, fontFamily stays null and the label uses the platform's default
			// font.
			if (!Resources.TryGetValue ("Montserrat-SemiBold", out fontFamily) && Application.Current != null)
				Application.Current.Resources.TryGetValue ("Montserrat-SemiBold", out fontFamily);
			contentLabel.FontFamily = fontFamily as string;

			contentLabel.FontSize = 12d;
			contentLabel.SetBinding (Label.TextProperty, "content_type");
			contentLayout.Children.Add (contentLabel);

			chapterButton.Content = contentLayout;

			var gradientBrush = new SfLinearGradientBrush ();

			var startStop = new SfGradientStop { Offset = 0d };
			// The gradient's start and end colours come from the bound item's remarks2 and
			// remarks3, so each attachment button can have its own colours.
			startStop.SetBinding (SfGradientStop.ColorProperty, "remarks2");
			gradientBrush.GradientStops.Add (startStop);

			var endStop = new SfGradientStop { Offset = 1d };
			endStop.SetBinding (SfGradientStop.ColorProperty, "remarks3");
			gradientBrush.GradientStops.Add (endStop);

			chapterButton.BackgroundGradient = gradientBrush;

			grid.Children.Add (chapterButton);
			return grid;
		}
	}
}
