using System;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Syncfusion.SfChat.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.BadgeView;
using Syncfusion.SfRotator.XForms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using Syncfusion.XForms.BusyIndicator;

namespace TeachersApp
{
    public partial class LearnStudentsPage : ContentPage
    {
        private DataTemplate CreateViewedListItemTemplate()
        {
            // The factory runs once for each row the list realises, so every row gets its own
            // views and bindings against the row's item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    StyleId = "Grid",
                    Padding = new Thickness(16, 12),
                    ColumnSpacing = 16,
                    RowSpacing = 2
                };
                // Three columns: photo at its natural width, a star column taking the remaining
                // width for name and message, and a natural-width column for time and
                // notification.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());

                // Profile picture with availability badge
                var badgeView = new SfBadgeView { StyleId = "BadgeView_Viewed" };
                // The photo spans both rows, so the name and message lines sit beside it.
                Grid.SetRowSpan(badgeView, 2);

                var profileBorder = new SfBorder();
                profileBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
                profileBorder.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");
                profileBorder.Style = (Style)FindTemplateResource("ProfileBorderStyle");

                // Profile photos are cached for 14 days, so a changed photo at the same ImagePath
                // may not show until the cache entry expires.
                var profileImageSource = new UriImageSource
                {
                    CacheValidity = TimeSpan.FromDays(14),
                    CachingEnabled = true
                };
                profileImageSource.SetBinding(UriImageSource.UriProperty, "ImagePath");

                var profileImage = new Image
                {
                    HeightRequest = 40,
                    WidthRequest = 40,
                    Source = profileImageSource
                };
                profileBorder.Content = profileImage;
                badgeView.Content = profileBorder;

                var badgeSetting = new BadgeSetting();
                badgeSetting.SetDynamicResource(BadgeSetting.BackgroundColorProperty, "Green");
                badgeSetting.SetValue(BadgeSetting.BadgeAlignmentProperty, BadgeAlignment.End);
                // The badge shows only an icon, chosen by converting AvailableStatus;
                // BadgeType.None keeps the badge text and type styling out of it.
                badgeSetting.SetBinding(BadgeSetting.BadgeIconProperty,
                    new Binding("AvailableStatus", converter: (IValueConverter)FindTemplateResource("BadgeConverter")));
                badgeSetting.SetValue(BadgeSetting.BadgePositionProperty, BadgePosition.BottomRight);
                badgeSetting.SetValue(BadgeSetting.BadgeTypeProperty, BadgeType.None);
                badgeSetting.SetDynamicResource(BadgeSetting.StrokeProperty, "Gray-White");
                badgeSetting.SetValue(BadgeSetting.StrokeWidthProperty, 1d);
                badgeView.BadgeSettings = badgeSetting;
                grid.Children.Add(badgeView);

                // Sender name
                var senderNameLabel = new Label();
                Grid.SetColumn(senderNameLabel, 1);
                senderNameLabel.FontFamily = (string)FindTemplateResource("Montserrat-SemiBold");
                senderNameLabel.FontSize = 14;
                senderNameLabel.HorizontalOptions = LayoutOptions.Start;
                senderNameLabel.LineBreakMode = LineBreakMode.WordWrap;
                // On iOS the line height is set to -1, the unset value, leaving the platform
                // default; other platforms use 1.2.
                senderNameLabel.LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2;
                senderNameLabel.SetBinding(Label.TextProperty, "SenderName");
                senderNameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
                grid.Children.Add(senderNameLabel);

                // Message type icon and text
                var messageStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(messageStack, 1);
                Grid.SetColumn(messageStack, 1);

                var messageIcon = new Label { StyleId = "MessageIcon_Viewed" };
                // Each icon label gets its own freshly loaded copy of the LoginStyles dictionary,
                // because the icon style and glyph converter are looked up there before the page
                // and application resources.
                messageIcon.Resources = CreateLoginStylesResources();
                messageIcon.Style = (Style)FindTemplateResource("MessageIconStyle", messageIcon.Resources);
                // The label itself is passed as the converter parameter, so the converter receives
                // the target view alongside the MessageType value.
                messageIcon.SetBinding(Label.TextProperty,
                    new Binding("MessageType",
                        converter: (IValueConverter)FindTemplateResource("GlyphConverter", messageIcon.Resources),
                        converterParameter: messageIcon));
                messageStack.Children.Add(messageIcon);

                var messageLabel = new Label { StyleId = "MessageLabel_Viewed" };
                messageLabel.Style = (Style)FindTemplateResource("MessageTextStyle");
                messageLabel.SetBinding(Label.TextProperty,
                    new Binding("MessageType",
                        converter: (IValueConverter)FindTemplateResource("TextConverter"),
                        converterParameter: messageLabel));
                messageStack.Children.Add(messageLabel);
                grid.Children.Add(messageStack);

                // Message time
                var timeLabel = new Label();
                Grid.SetColumn(timeLabel, 2);
                timeLabel.Style = (Style)FindTemplateResource("TimeTextStyle");
                timeLabel.SetBinding(Label.TextProperty, "Time");
                grid.Children.Add(timeLabel);

                // Notification icon
                var notificationLabel = new Label { StyleId = "NotificationLabel_Viewed" };
                Grid.SetRow(notificationLabel, 1);
                Grid.SetColumn(notificationLabel, 2);
                notificationLabel.Resources = CreateLoginStylesResources();
                notificationLabel.Style = (Style)FindTemplateResource("NotificationIconStyle", notificationLabel.Resources);
                // NotificationType goes through the same glyph converter as the message icon, with
                // this label as the parameter.
                notificationLabel.SetBinding(Label.TextProperty,
                    new Binding("NotificationType",
                        converter: (IValueConverter)FindTemplateResource("GlyphConverter", notificationLabel.Resources),
                        converterParameter: notificationLabel));
                grid.Children.Add(notificationLabel);

                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// Loads LoginStyles.xaml from this assembly and wraps it as a merged dictionary, so
        /// lookups through TryGetValue on the returned dictionary also search the loaded styles. A
        /// new instance is built on every call, once per label per row.
        /// </summary>
        private ResourceDictionary CreateLoginStylesResources()
        {
            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(
                new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute),
                "LoginStyles.xaml",
                typeof(LearnStudentsPage).GetTypeInfo().Assembly,
                null);

            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(loginStyles);
            return resources;
        }

        /// <summary>
        /// Looks a key up in the given local dictionary first, then the page's Resources, then the
        /// application's; the first match wins, and null comes back if none has it, so callers'
        /// casts then yield null styles or converters.
        /// </summary>
        private object FindTemplateResource(string key, ResourceDictionary localResources = null)
        {
            object value;
            if (localResources != null && localResources.TryGetValue(key, out value))
                return value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
