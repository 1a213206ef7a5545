using System;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeachersApp
{
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        #region ItemTemplate
        /// <summary>
        /// Builds a complete row cell on each call. The return type is object so the method can
        /// serve as a DataTemplate factory.
        /// </summary>
        public object LoadDataTemplate()
        {
            // Downloaded photos stay cached for 14 days before they are fetched again.
            var imageSource = new UriImageSource
            {
                CachingEnabled = true,
                CacheValidity = new TimeSpan(14, 0, 0, 0)
            };
            imageSource.SetBinding(UriImageSource.UriProperty, new Binding() { Path = "ImagePath" });

            var profileBorder = new SfBorder
            {
                Style = (Style)LookupStaticResource("ProfileBorderStyle"),
                Content = new Image
                {
                    HeightRequest = 40,
                    WidthRequest = 40,
                    Source = imageSource
                }
            };
            // Dynamic resources, unlike the static lookups, follow later changes to these theme
            // keys.
            profileBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
            profileBorder.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");

            var badgeSetting = new BadgeSetting
            {
                BadgeAlignment = BadgeAlignment.End,
                BadgePosition = BadgePosition.TopRight,
                BadgeType = BadgeType.None,
                StrokeWidth = 1,
            };
            badgeSetting.SetDynamicResource(BadgeSetting.BackgroundColorProperty, "Green");
            // The badge icon is derived from AvailableStatus through BadgeConverter. BadgeType
            // None leaves the type-based styling out.
            badgeSetting.SetBinding(BadgeSetting.BadgeIconProperty, new Binding()
            {
                Converter = (IValueConverter)LookupStaticResource("BadgeConverter"),
                Path = "AvailableStatus"
            });
            badgeSetting.SetDynamicResource(BadgeSetting.StrokeProperty, "Gray-White");

            var badgeView = new SfBadgeView
            {
                StyleId = "BadgeView_Submit",
                BadgeSettings = badgeSetting,
                Content = profileBorder,
            };
            // The photo and badge span both rows of column 0.
            Grid.SetRowSpan(badgeView, 2);

            var nameLabel = new Label
            {
                FontFamily = (string)LookupStaticResource("Montserrat-SemiBold"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap,
                LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2,
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding() { Path = "SenderName" });
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            Grid.SetColumn(nameLabel, 1);

            var messageIconLabel = new Label
            {
                StyleId = "MessageIcon_Submit",
                Resources = new ResourceDictionary() { new LoginStyles() }
            };
            messageIconLabel.Style = (Style)LookupStaticResource("MessageIconStyle", messageIconLabel.Resources);
            messageIconLabel.SetBinding(Label.TextProperty, new Binding()
            {
                Converter = (IValueConverter)LookupStaticResource("GlyphConverter", messageIconLabel.Resources),
                ConverterParameter = messageIconLabel,
                Path = "MessageType"
            });

            var messageTextLabel = new Label
            {
                StyleId = "MessageLabel_Submit",
                Style = (Style)LookupStaticResource("MessageTextStyle"),
            };
            messageTextLabel.SetBinding(Label.TextProperty, new Binding()
            {
                Converter = (IValueConverter)LookupStaticResource("TextConverter"),
                ConverterParameter = messageTextLabel,
                Path = "MessageType"
            });

            // The icon and text sit side by side under the name, in row 1, column 1.
            var messageLayout = new StackLayout
            {
                Children = { messageIconLabel, messageTextLabel },
                Orientation = StackOrientation.Horizontal,
            };
            Grid.SetRow(messageLayout, 1);
            Grid.SetColumn(messageLayout, 1);

            var timeLabel = new Label
            {
                Style = (Style)LookupStaticResource("TimeTextStyle"),
            };
            timeLabel.SetBinding(Label.TextProperty, new Binding() { Path = "Time" });
            Grid.SetColumn(timeLabel, 2);

            var notificationLabel = new Label
            {
                StyleId = "NotificationLabel_Submit",
                Style = (Style)LookupStaticResource("TimeTextStyle"),
            };
            notificationLabel.SetBinding(Label.TextProperty, new Binding() { Path = "NotificationType" });
            Grid.SetRow(notificationLabel, 1);
            Grid.SetColumn(notificationLabel, 2);

            // The columns are the avatar, then the name and message taking the remaining width,
            // then the time and notification sized to their text.
            var grid = new Grid
            {
                StyleId = "Grid",
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto)}
                },
                RowDefinitions =
                {
                    new RowDefinition(),
                    new RowDefinition()
                },
                Padding = new Thickness(16,12),
                ColumnSpacing = 16,
                RowSpacing = 2,
                Children =
                {
                    badgeView,
                    nameLabel,
                    messageLayout,
                    timeLabel,
                    notificationLabel
                }
            };

            var viewCell = new ViewCell
            {
                View = grid
            };

            // Every cell gets its own name scope, so the same names can be registered in each row
            // without clashing. Each registered name matches the StyleId set on its view.
            var nameScope = new NameScope();
            NameScope.SetNameScope(viewCell, nameScope);
            ((INameScope)nameScope).RegisterName("Grid", grid);
            ((INameScope)nameScope).RegisterName("BadgeView_Submit", badgeView);
            ((INameScope)nameScope).RegisterName("MessageIcon_Submit", messageIconLabel);
            ((INameScope)nameScope).RegisterName("MessageLabel_Submit", messageTextLabel);
            ((INameScope)nameScope).RegisterName("NotificationLabel_Submit", notificationLabel);

            return viewCell;
        }

        /// <summary>
        /// Resolves a resource key in this order: the optional local dictionary, then this page's
        /// Resources, then the application's. The last step uses the indexer, so a key found
        /// nowhere throws instead of returning null.
        /// </summary>
        private object LookupStaticResource(string key, ResourceDictionary localResources = null)
        {
            object value;
            if (localResources != null && localResources.TryGetValue(key, out value))
                return value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Xamarin.Forms.Application.Current.Resources[key];
        }
		#endregion
	}
}
