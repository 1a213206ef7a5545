/*
 * Builds, in code, one list row for a viewed message: a profile picture with an availability
 * badge, the sender name, a message-type glyph and text, the time and a notification type, all
 * placed in a grid of two rows and three columns. Each shown value is bound to a property of the
 * row's binding context or taken from resources. Styles and converters come through FindResource,
 * which searches a given dictionary, then the page, then the application. CreateViewedMessageCell
 * builds new controls for the cell on each call.
 */
using System;
using System.Reflection;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using TeachersApp.Models;
using TeachersApp.Services.Message;
using TeachersApp.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        public CommunicationHWStudentsPage()
        {
            InitializeComponent();

       
        }

        /// <summary>
        /// Searches the passed dictionary first (pass null to skip it), then the page's Resources,
        /// then Application.Current.Resources. The last step uses the indexer, which throws
        /// KeyNotFoundException when the key is missing from every dictionary.
        /// </summary>
        private object FindResource(ResourceDictionary local, string key)
        {
            if (local != null && local.TryGetValue(key, out var value))
                return value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        private ViewCell CreateViewedMessageCell()
        {
            var cell = new ViewCell();

            var grid = new Grid
            {
                Padding = new Thickness(16, 12),
                ColumnSpacing = 16,
                RowSpacing = 2
            };
            // The first column is auto-sized for the avatar. The middle star column takes the
            // remaining width for the name and message. The last auto column holds the time and
            // the notification type. The two rows pair the name with the time, and the message
            // with the notification type.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            // Profile picture with availability badge
            var badgeView = new SfBadgeView();
            // The avatar spans both rows, so it sits beside both the name line and the message
            // line.
            Grid.SetRowSpan(badgeView, 2);

            var border = new SfBorder();
            // SetDynamicResource ties these colors to the resource key, so they update if the
            // resource is replaced at runtime, rather than copying the value once.
            border.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
            border.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");
            border.Style = (Style)FindResource(null, "ProfileBorderStyle");

            var profileImage = new Image
            {
                HeightRequest = 40,
                WidthRequest = 40
            };
            // Downloaded images are cached by URI for 14 days, so a reused row does not fetch the
            // same picture again.
            var imageSource = new UriImageSource
            {
                CacheValidity = TimeSpan.FromDays(14),
                CachingEnabled = true
            };
            imageSource.SetBinding(UriImageSource.UriProperty, "ImagePath");
            profileImage.Source = imageSource;
            border.Content = profileImage;
            badgeView.Content = border;

            var badgeSetting = new BadgeSetting();
            badgeSetting.SetDynamicResource(BadgeSetting.BackgroundColorProperty, "Green");
            badgeSetting.BadgeAlignment = BadgeAlignment.End;
            // The badge icon is derived from AvailableStatus through BadgeConverter, looked up in
            // the page or application resources.
            badgeSetting.SetBinding(BadgeSetting.BadgeIconProperty, new Binding("AvailableStatus", converter: (IValueConverter)FindResource(null, "BadgeConverter")));
            badgeSetting.BadgePosition = BadgePosition.BottomRight;
            badgeSetting.BadgeType = BadgeType.None;
            badgeSetting.SetDynamicResource(BadgeSetting.StrokeProperty, "Gray-White");
            badgeSetting.StrokeWidth = 1;
            badgeView.BadgeSettings = badgeSetting;
            grid.Children.Add(badgeView);

            // Sender name
            var senderLabel = new Label
            {
                FontFamily = (string)FindResource(null, "Montserrat-SemiBold"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap,
                LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2
            };
            Grid.SetColumn(senderLabel, 1);
            senderLabel.SetBinding(Label.TextProperty, "SenderName");
            senderLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            grid.Children.Add(senderLabel);

            // Message type icon and text
            var messageLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(messageLayout, 1);
            Grid.SetColumn(messageLayout, 1);

            // LoginStyles.xaml is loaded from this assembly into a fresh merged dictionary.
            // MessageIconStyle and GlyphConverter are searched there before the page and
            // application resources. A new dictionary is loaded for every cell created.
            var iconResources = new ResourceDictionary();
            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", typeof(CommunicationHWStudentsPage).GetTypeInfo().Assembly, null);
            iconResources.MergedDictionaries.Add(loginStyles);

            var messageIcon = new Label
            {
                Resources = iconResources
            };
            messageIcon.Style = (Style)FindResource(iconResources, "MessageIconStyle");
            // The icon label itself is passed as the converter parameter, so GlyphConverter
            // receives the target control together with the MessageType value.
            messageIcon.SetBinding(Label.TextProperty, new Binding("MessageType", converter: (IValueConverter)FindResource(iconResources, "GlyphConverter"), converterParameter: messageIcon));
            messageLayout.Children.Add(messageIcon);

            var messageLabel = new Label();
            messageLabel.Style = (Style)FindResource(null, "MessageTextStyle");
            // Both the icon and the text bind the same MessageType property, through different
            // converters.
            messageLabel.SetBinding(Label.TextProperty, new Binding("MessageType", converter: (IValueConverter)FindResource(null, "TextConverter"), converterParameter: messageLabel));
            messageLayout.Children.Add(messageLabel);
            grid.Children.Add(messageLayout);

            // Time
            var timeLabel = new Label();
            Grid.SetColumn(timeLabel, 2);
            timeLabel.Style = (Style)FindResource(null, "TimeTextStyle");
            timeLabel.SetBinding(Label.TextProperty, "Time");
            grid.Children.Add(timeLabel);

            // Notification type
            var notificationLabel = new Label();
            Grid.SetRow(notificationLabel, 1);
            Grid.SetColumn(notificationLabel, 2);
            // This label reuses TimeTextStyle, so the notification type matches the time above it.
            notificationLabel.Style = (Style)FindResource(null, "TimeTextStyle");
            notificationLabel.SetBinding(Label.TextProperty, "NotificationType");
            grid.Children.Add(notificationLabel);

            // The bindings resolve once the list gives the cell its item as binding context.
            cell.View = grid;
            return cell;
        }

    }
}
