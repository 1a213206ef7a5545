using System;
using System.Collections.Generic;
using System.Reflection;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp
{
    public partial class CommunicationHWStudentsPage : ContentPage
    {

		/// <summary>
		/// Builds one pending-message row as a ViewCell; each row gets its own name scope, so the
		/// same names never collide between rows.
		/// </summary>
		private object LoadDataTemplate ()
		{
			var cell = new ViewCell();
			var root = new Grid();
			var BadgeView_Pending = new SfBadgeView();
			var MessageIcon_Pending = new Label();
			var MessageLabel_Pending = new Label();
			var NotificationLabel_Pending = new Label();

			INameScope scope = new NameScope();
			NameScope.SetNameScope(cell, scope);
			// A StyleId set earlier is kept; only an empty one falls back to the registered name.
			scope.RegisterName ("Grid", root);
			if (root.StyleId == null)
				root.StyleId = "Grid";
			scope.RegisterName ("BadgeView_Pending", BadgeView_Pending);
			if (BadgeView_Pending.StyleId == null)
				BadgeView_Pending.StyleId = "BadgeView_Pending";
			scope.RegisterName ("MessageIcon_Pending", MessageIcon_Pending);
			if (MessageIcon_Pending.StyleId == null)
				MessageIcon_Pending.StyleId = "MessageIcon_Pending";
			scope.RegisterName ("MessageLabel_Pending", MessageLabel_Pending);
			if (MessageLabel_Pending.StyleId == null)
				MessageLabel_Pending.StyleId = "MessageLabel_Pending";
			scope.RegisterName ("NotificationLabel_Pending", NotificationLabel_Pending);
			if (NotificationLabel_Pending.StyleId == null)
				NotificationLabel_Pending.StyleId = "NotificationLabel_Pending";

			// LoginStyles.xaml is loaded from this page's assembly on every call, so each row
			// builds its own copy of the dictionary.
			var loginStyles = new ResourceDictionary();
			loginStyles.SetAndLoadSource (new Uri ("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml",
				typeof(CommunicationHWStudentsPage).GetTypeInfo().Assembly, null);
			var iconResources = new ResourceDictionary();
			iconResources.MergedDictionaries.Add (loginStyles);
			// The resources must be attached before the icon's style and converter are looked up
			// below, or the lookup would not reach LoginStyles.
			MessageIcon_Pending.Resources = iconResources;

			root.Padding = new Thickness (16, 12);
			root.ColumnSpacing = 16;
			root.RowSpacing = 2;
			// Auto, Star, Auto: photo and time keep their natural width and the middle column
			// takes the rest, e.g. a 360 wide row with 40 wide photo and 16 spacing on each side
			// gives the text what remains.
			root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			root.RowDefinitions.Add (new RowDefinition());
			root.RowDefinitions.Add (new RowDefinition());

			// The badge spans both rows so the photo sits beside the name and the message line
			// together.
			Grid.SetRowSpan (BadgeView_Pending, 2);
			var border = new SfBorder();
			((IDynamicResourceHandler) border).SetDynamicResource (SfBorder.BackgroundColorProperty, "Gray-200");
			((IDynamicResourceHandler) border).SetDynamicResource (SfBorder.BorderColorProperty, "Gray-White");
			border.Style = (Style) FindResource (null, "ProfileBorderStyle");
			var profileImage = new Image();
			profileImage.HeightRequest = 40;
			profileImage.WidthRequest = 40;
			var imageSource = new UriImageSource();
			imageSource.SetBinding (UriImageSource.UriProperty, new Binding ("ImagePath"));
			// Downloaded photos are reused from cache for 14 days before the URI is fetched again.
			imageSource.CacheValidity = TimeSpan.FromDays (14);
			imageSource.CachingEnabled = true;
			profileImage.Source = imageSource;
			border.Content = profileImage;
			BadgeView_Pending.Content = border;

			var badgeSetting = new BadgeSetting();
			((IDynamicResourceHandler) badgeSetting).SetDynamicResource (BadgeSetting.BackgroundColorProperty, "Green");
			badgeSetting.SetValue (BadgeSetting.BadgeAlignmentProperty, BadgeAlignment.End);
			badgeSetting.SetBinding (BadgeSetting.BadgeIconProperty,
				new Binding ("AvailableStatus", converter: (IValueConverter) FindResource (null, "BadgeConverter")));
			badgeSetting.SetValue (BadgeSetting.BadgePositionProperty, BadgePosition.TopLeft);
			badgeSetting.SetValue (BadgeSetting.BadgeTypeProperty, BadgeType.None);
			((IDynamicResourceHandler) badgeSetting).SetDynamicResource (BadgeSetting.StrokeProperty, "Gray-White");
			badgeSetting.SetValue (BadgeSetting.StrokeWidthProperty, 1d);
			BadgeView_Pending.BadgeSettings = badgeSetting;
			root.Children.Add (BadgeView_Pending);

			var senderLabel = new Label();
			Grid.SetColumn (senderLabel, 1);
			senderLabel.FontFamily = (string) FindResource (null, "Montserrat-SemiBold");
			senderLabel.FontSize = 14;
			senderLabel.HorizontalOptions = LayoutOptions.Start;
			senderLabel.LineBreakMode = LineBreakMode.WordWrap;
			// On iOS -1 leaves the line height at the platform default; other platforms use 1.2
			// times the font size.
			senderLabel.LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2;
			senderLabel.SetBinding (Label.TextProperty, new Binding ("SenderName"));
			((IDynamicResourceHandler) senderLabel).SetDynamicResource (Label.TextColorProperty, "Gray-900");
			root.Children.Add (senderLabel);

			var messageLayout = new StackLayout();
			Grid.SetRow (messageLayout, 1);
			Grid.SetColumn (messageLayout, 1);
			messageLayout.Orientation = StackOrientation.Horizontal;

			// Passing MessageIcon_Pending makes the lookup see the merged LoginStyles dictionary,
			// which only this label holds; passing null would search only the page and
			// application.
			MessageIcon_Pending.Style = (Style) FindResource (MessageIcon_Pending, "MessageIconStyle");
			MessageIcon_Pending.SetBinding (Label.TextProperty,
				new Binding ("MessageType",
					converter: (IValueConverter) FindResource (MessageIcon_Pending, "GlyphConverter"),
					converterParameter: MessageIcon_Pending));
			messageLayout.Children.Add (MessageIcon_Pending);

			MessageLabel_Pending.Style = (Style) FindResource (null, "MessageTextStyle");
			MessageLabel_Pending.SetBinding (Label.TextProperty,
				new Binding ("MessageType",
					converter: (IValueConverter) FindResource (null, "TextConverter"),
					converterParameter: MessageLabel_Pending));
			messageLayout.Children.Add (MessageLabel_Pending);
			root.Children.Add (messageLayout);

			var timeLabel = new Label();
			Grid.SetColumn (timeLabel, 2);
			timeLabel.Style = (Style) FindResource (null, "TimeTextStyle");
			timeLabel.SetBinding (Label.TextProperty, new Binding ("Time"));
			root.Children.Add (timeLabel);

			// Row 1 under the time in column 2, so time and notification type stack on the right.
			Grid.SetRow (NotificationLabel_Pending, 1);
			Grid.SetColumn (NotificationLabel_Pending, 2);
			NotificationLabel_Pending.Style = (Style) FindResource (null, "TimeTextStyle");
			NotificationLabel_Pending.SetBinding (Label.TextProperty, new Binding ("NotificationType"));
			root.Children.Add (NotificationLabel_Pending);

			cell.View = root;
			return cell;

			// Looks up a key in the element's own resources first, then the page's, then the
			// application's; a key missing from all three throws KeyNotFoundException rather than
			// returning null.
			object FindResource (VisualElement element, string key)
			{
				object value;
				if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out value))
					return value;
				if (Resources != null && Resources.TryGetValue (key, out value))
					return value;
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
					return value;
				throw new KeyNotFoundException ("Resource not found for key " + key);
			}
		}

	}
}
