/*
 * Builds one list row in code: a view cell holding a three-column, two-row grid with a badged
 * profile picture, a sender name, a message icon and text, a time, and a notification glyph. Each
 * of these is bound to a property of the row's binding context. Styles, fonts and converters are
 * fetched by key through FindResource, which searches an optional owner element, then each entry
 * of parentValues, then the application's resources, and returns null if none of them has the key.
 * The message icon and notification label each get their own dictionary merging LoginStyles.xaml,
 * so keys defined there win for those two elements.
 */
namespace TeachersApp {
    
    
    public partial class LearnStudentsPage : global::Xamarin.Forms.ContentPage {
        
        private sealed partial class og {
            
            /// <summary>
            /// Creates every element up front and then configures and nests them. The Resources
            /// assignments must come before any FindResource call that passes messageIcon or
            /// notificationLabel as owner. Otherwise those lookups would find no owner dictionary
            /// and fall through to parentValues and the application.
            /// </summary>
            internal object LoadDataTemplate() {
                global::Xamarin.Forms.ViewCell viewCell = new global::Xamarin.Forms.ViewCell();
                global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
                global::Syncfusion.XForms.BadgeView.SfBadgeView badgeView = new global::Syncfusion.XForms.BadgeView.SfBadgeView();
                global::Syncfusion.XForms.Border.SfBorder profileBorder = new global::Syncfusion.XForms.Border.SfBorder();
                global::Xamarin.Forms.Image profileImage = new global::Xamarin.Forms.Image();
                global::Xamarin.Forms.UriImageSource profileImageSource = new global::Xamarin.Forms.UriImageSource();
                global::Syncfusion.XForms.BadgeView.BadgeSetting badgeSettings = new global::Syncfusion.XForms.BadgeView.BadgeSetting();
                global::Xamarin.Forms.Label senderNameLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.StackLayout messageLayout = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Label messageIcon = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label messageLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label timeLabel = new global::Xamarin.Forms.Label();
                global::Xamarin.Forms.Label notificationLabel = new global::Xamarin.Forms.Label();

                // Each cell gets its own name scope, so the same names, such as "Grid", can be
                // registered once per row without clashing across rows. StyleId is filled in only
                // when it is still null, so an existing value is kept.
                global::Xamarin.Forms.Internals.INameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, nameScope);
                nameScope.RegisterName("Grid", grid);
                if ((grid.StyleId == null)) {
                    grid.StyleId = "Grid";
                }
                nameScope.RegisterName("BadgeView_Pending", badgeView);
                if ((badgeView.StyleId == null)) {
                    badgeView.StyleId = "BadgeView_Pending";
                }
                nameScope.RegisterName("MessageIcon_Pending", messageIcon);
                if ((messageIcon.StyleId == null)) {
                    messageIcon.StyleId = "MessageIcon_Pending";
                }
                nameScope.RegisterName("MessageLabel_Pending", messageLabel);
                if ((messageLabel.StyleId == null)) {
                    messageLabel.StyleId = "MessageLabel_Pending";
                }
                nameScope.RegisterName("NotificationLabel_Pending", notificationLabel);
                if ((notificationLabel.StyleId == null)) {
                    notificationLabel.StyleId = "NotificationLabel_Pending";
                }
                // Each call builds a separate dictionary, so the two labels never share one
                // dictionary instance.
                messageIcon.Resources = CreateLoginStylesResources();
                notificationLabel.Resources = CreateLoginStylesResources();

                // Padding is 16 horizontally and 12 vertically. The first column is Auto for the
                // avatar, the middle is Star so the text takes whatever width is left, and the
                // last is Auto for the time and notification glyph. The two rows use the default
                // row height.
                grid.Padding = new global::Xamarin.Forms.Thickness(16, 12);
                grid.ColumnSpacing = 16D;
                grid.RowSpacing = 2D;
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Star });
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = global::Xamarin.Forms.GridLength.Auto });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition());
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition());

                // The avatar badge has no column set, so it sits in column 0 and spans both rows
                // beside the name and message lines.
                global::Xamarin.Forms.Grid.SetRowSpan(badgeView, 2);
                profileBorder.SetDynamicResource(global::Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, "Gray-200");
                profileBorder.SetDynamicResource(global::Syncfusion.XForms.Border.SfBorder.BorderColorProperty, "Gray-White");
                // A key missing from every source makes FindResource return null, and casting null
                // to Style leaves the border unstyled instead of throwing. The same holds for the
                // font, converter and other style lookups below.
                profileBorder.Style = (global::Xamarin.Forms.Style)FindResource("ProfileBorderStyle");
                profileImage.HeightRequest = 40D;
                profileImage.WidthRequest = 40D;
                // The picture's address comes from ImagePath. Downloaded images are cached and
                // reused for up to 14 days.
                profileImageSource.SetBinding(global::Xamarin.Forms.UriImageSource.UriProperty, new global::Xamarin.Forms.Binding("ImagePath"));
                profileImageSource.CacheValidity = global::System.TimeSpan.FromDays(14);
                profileImageSource.CachingEnabled = true;
                profileImage.Source = profileImageSource;
                profileBorder.Content = profileImage;
                badgeView.Content = profileBorder;

                ((global::Xamarin.Forms.Internals.IDynamicResourceHandler)badgeSettings).SetDynamicResource(global::Syncfusion.XForms.BadgeView.BadgeSetting.BackgroundColorProperty, "Green");
                // The badge sits at the bottom-right, aligned to the end, with a 1-unit stroke.
                // Its icon is not fixed: BadgeConverter turns AvailableStatus into the BadgeIcon
                // value.
                badgeSettings.SetValue(global::Syncfusion.XForms.BadgeView.BadgeSetting.BadgeAlignmentProperty, global::Syncfusion.XForms.BadgeView.BadgeAlignment.End);
                badgeSettings.SetBinding(global::Syncfusion.XForms.BadgeView.BadgeSetting.BadgeIconProperty, new global::Xamarin.Forms.Binding("AvailableStatus",
                    converter: (global::Xamarin.Forms.IValueConverter)FindResource("BadgeConverter")));
                badgeSettings.SetValue(global::Syncfusion.XForms.BadgeView.BadgeSetting.BadgePositionProperty, global::Syncfusion.XForms.BadgeView.BadgePosition.BottomRight);
                badgeSettings.SetValue(global::Syncfusion.XForms.BadgeView.BadgeSetting.BadgeTypeProperty, global::Syncfusion.XForms.BadgeView.BadgeType.None);
                ((global::Xamarin.Forms.Internals.IDynamicResourceHandler)badgeSettings).SetDynamicResource(global::Syncfusion.XForms.BadgeView.BadgeSetting.StrokeProperty, "Gray-White");
                badgeSettings.SetValue(global::Syncfusion.XForms.BadgeView.BadgeSetting.StrokeWidthProperty, 1D);
                badgeView.SetValue(global::Syncfusion.XForms.BadgeView.SfBadgeView.BadgeSettingsProperty, badgeSettings);
                grid.Children.Add(badgeView);

                global::Xamarin.Forms.Grid.SetColumn(senderNameLabel, 1);
                senderNameLabel.FontFamily = (string)FindResource("Montserrat-SemiBold");
                senderNameLabel.FontSize = 14D;
                senderNameLabel.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                senderNameLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.WordWrap;
                // On iOS the line height is set to -1, which leaves the platform default. Other
                // platforms get 1.2 times the font's line height.
                senderNameLabel.LineHeight = global::Xamarin.Forms.Device.RuntimePlatform == global::Xamarin.Forms.Device.iOS ? -1D : 1.2D;
                senderNameLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("SenderName"));
                senderNameLabel.SetDynamicResource(global::Xamarin.Forms.Label.TextColorProperty, "Gray-900");
                grid.Children.Add(senderNameLabel);

                // Row 1, column 1 places the icon-and-text pair directly under the sender name.
                global::Xamarin.Forms.Grid.SetRow(messageLayout, 1);
                global::Xamarin.Forms.Grid.SetColumn(messageLayout, 1);
                messageLayout.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
                messageIcon.Style = (global::Xamarin.Forms.Style)FindResource("MessageIconStyle", messageIcon);
                // The icon and the message text both bind MessageType, but through different
                // converters. GlyphConverter yields the glyph here, and TextConverter yields the
                // wording below. Each binding passes its own label as converterParameter, so the
                // converter receives the element it is filling.
                messageIcon.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("MessageType",
                    converter: (global::Xamarin.Forms.IValueConverter)FindResource("GlyphConverter", messageIcon),
                    converterParameter: messageIcon));
                messageLayout.Children.Add(messageIcon);
                messageLabel.Style = (global::Xamarin.Forms.Style)FindResource("MessageTextStyle");
                messageLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("MessageType",
                    converter: (global::Xamarin.Forms.IValueConverter)FindResource("TextConverter"),
                    converterParameter: messageLabel));
                messageLayout.Children.Add(messageLabel);
                grid.Children.Add(messageLayout);

                // The time sits top-right in row 0. The notification glyph goes beneath it in row
                // 1 of the same column.
                global::Xamarin.Forms.Grid.SetColumn(timeLabel, 2);
                timeLabel.Style = (global::Xamarin.Forms.Style)FindResource("TimeTextStyle");
                timeLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Time"));
                grid.Children.Add(timeLabel);

                global::Xamarin.Forms.Grid.SetRow(notificationLabel, 1);
                global::Xamarin.Forms.Grid.SetColumn(notificationLabel, 2);
                notificationLabel.Style = (global::Xamarin.Forms.Style)FindResource("NotificationIconStyle", notificationLabel);
                // GlyphConverter is looked up with notificationLabel as owner, so its merged
                // LoginStyles dictionary is searched first. The instance found may therefore
                // differ from one found elsewhere.
                notificationLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("NotificationType",
                    converter: (global::Xamarin.Forms.IValueConverter)FindResource("GlyphConverter", notificationLabel),
                    converterParameter: notificationLabel));
                grid.Children.Add(notificationLabel);

                // The grid becomes the cell's only view, and the fully configured cell is
                // returned.
                viewCell.View = grid;
                return viewCell;
            }
            
            /// <summary>
            /// Loads LoginStyles.xaml from this page's assembly by relative address. It wraps that
            /// dictionary as the single merged dictionary of an otherwise empty one, so lookups on
            /// the returned dictionary reach the loaded keys through MergedDictionaries.
            /// </summary>
            private static global::Xamarin.Forms.ResourceDictionary CreateLoginStylesResources() {
                global::Xamarin.Forms.ResourceDictionary loginStyles = new global::Xamarin.Forms.ResourceDictionary();
                loginStyles.SetAndLoadSource(new global::System.Uri("LoginStyles.xaml", global::System.UriKind.RelativeOrAbsolute), "LoginStyles.xaml", typeof(LearnStudentsPage).Assembly, null);
                global::Xamarin.Forms.ResourceDictionary resources = new global::Xamarin.Forms.ResourceDictionary();
                resources.MergedDictionaries.Add(loginStyles);
                return resources;
            }
            
            /// <summary>
            /// The first match wins, in this order: owner, then the entries of parentValues in
            /// their stored order, then Application.Current. For example,
            /// FindResource("TimeTextStyle") with no owner skips the owner step. If the second
            /// entry of parentValues holds the key, that value is returned and the application is
            /// never consulted.
            /// </summary>
            private object FindResource(string key, global::Xamarin.Forms.VisualElement owner = null) {
                object value;
                if (owner != null && TryGetResource(owner, key, out value)) {
                    return value;
                }
                // A null parentValues is allowed and simply skips this step.
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        if (TryGetResource(parent, key, out value)) {
                            return value;
                        }
                    }
                }
                // If Application.Current is null, the "as" casts in TryGetResource both give null,
                // so this step fails and null is returned.
                if (TryGetResource(global::Xamarin.Forms.Application.Current, key, out value)) {
                    return value;
                }
                return null;
            }
            
            /// <summary>
            /// Accepts either a ResourceDictionary or any IResourcesProvider, such as an element or
            /// the application. Anything else yields false with value left null.
            /// </summary>
            private static bool TryGetResource(object holder, string key, out object value) {
                value = null;
                global::Xamarin.Forms.ResourceDictionary dictionary = holder as global::Xamarin.Forms.ResourceDictionary;
                if (dictionary != null) {
                    return dictionary.TryGetValue(key, out value);
                }
                global::Xamarin.Forms.IResourcesProvider provider = holder as global::Xamarin.Forms.IResourcesProvider;
                // IsResourcesCreated is checked first, so a holder whose resources were never
                // created is skipped without reading Resources. The && chain stops at the first
                // false, and value stays null when the key is absent.
                return provider != null && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out value);
            }
        }
    }
}
