using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using TeachersApp.Models;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveStudentsPage : ContentPage
    {
        public LiveStudentsPage()
        {
            InitializeComponent();
            InitData();
        }

        async void InitData()
        {
            TitleLabel.Text = "Live Class - Students";
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            List<StudentReport> studentReport = await App.TodoManager.GetLiveStudentsAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.CampusId, "Admission No", Constants.LiveClassId, Constants.LiveClassScheduleId);
            UserDialogs.Instance.HideLoading();
            if (studentReport == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            var items = new ObservableCollection<ChatDetail>();
            foreach (StudentReport sr in studentReport)
            {
                items.Add(new ChatDetail
                {
                    StudentId = sr.Student_Id,
                    SenderName = sr.Student_Name,
                    Message = sr.Course + " - " + sr.Section,
                    MessageType = "Text",
                    Mobile = sr.Perf_Contact,
                    Time = sr.Mother_Name == "N" ? "Not joined" : sr.tDate.ToString("HH:mm"),
                    NotificationType = sr.Mother_Name == "N" ? "Sent" : "Viewed"
                });
            }
            StudentsListView.ItemTemplate = LoadDataTemplate();
            StudentsListView.ItemsSource = items;
        }

        DataTemplate CreateSwipeTemplate()
        {
            // The factory runs once per row, so every row gets its own border and buttons.
            return new DataTemplate(() =>
            {
                var border = new SfBorder
                {
                    Margin = new Thickness(0, 8),
                    BorderColor = (Color)FindResource("Transparent"),
                    BorderWidth = 0,
                    CornerRadius = new Thickness(30, 0, 0, 30)
                };
                // Set as a dynamic resource so the row background follows later changes to
                // PrimaryColor.
                border.SetDynamicResource(SfBorder.BackgroundColorProperty, "PrimaryColor");

                var container = new Grid();
                container.Children.Add(new SfGradientView
                {
                    Style = (Style)FindResource("GradientViewStyle")
                });

                var buttons = new Grid
                {
                    Padding = new Thickness(15, 0),
                    ColumnSpacing = 14,
                    VerticalOptions = LayoutOptions.Center
                };
                // Three auto-width columns, one per button, indexed 0 to 2 below.
                buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                buttons.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                buttons.Children.Add(CreateSwipeButton("BindingContext.MakeVoiceCallCommand", "PhoneFill", 0));
                buttons.Children.Add(CreateSwipeButton("BindingContext.MakeVideoCallCommand", "Video", 1));
                buttons.Children.Add(CreateSwipeButton("BindingContext.ShowSettingsCommand", "Settings", 2));

                container.Children.Add(buttons);
                border.Content = container;
                return border;
            });
        }

        SfButton CreateSwipeButton(string commandPath, string iconKey, int column)
        {
            var button = new SfButton
            {
                Style = (Style)FindResource("SwipeTemplateBorderStyle"),
                Content = new Label
                {
                    Style = (Style)FindResource("SwipeTemplateButtonStyle"),
                    Text = (string)FindResource(iconKey)
                }
            };
            Grid.SetColumn(button, column);
            // The binding source is the list view, not the row, so the path reaches the page's
            // view model through its BindingContext; a row's own context is a single student.
            button.SetBinding(SfButton.CommandProperty, new Binding(commandPath, source: StudentsListView));
            return button;
        }

        /// <summary>
        /// Looks in the page's resources first and falls back to the application's; a key missing
        /// from both throws from the application dictionary.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        DataTemplate LoadDataTemplate()
        {
            var template = new DataTemplate(() =>
            {
                Grid grid = new Grid
                {
                    StyleId = "Grid",
                    Padding = new Thickness(16, 12),
                    ColumnSpacing = 16,
                    RowSpacing = 2,
                    ColumnDefinitions =
                  {
                     new ColumnDefinition { Width = GridLength.Auto },
                     new ColumnDefinition { Width = GridLength.Star }
                        , new ColumnDefinition { Width = GridLength.Auto }
                    },

                    RowDefinitions =
                  {
                      new RowDefinition { Height = GridLength.Auto },
                      new RowDefinition { Height = GridLength.Auto }
                    }
                };

                // Downloaded photos are cached for 14 days, so scrolling and recycled rows reuse
                // the image instead of fetching it again.
                UriImageSource imageSource = new UriImageSource
                {
                    CacheValidity = new TimeSpan(14, 0, 0, 0),
                    CachingEnabled = true
                };
                // The URI is bound rather than set, so each recycled cell shows the ImagePath of
                // whatever item it is bound to.
                imageSource.SetBinding(UriImageSource.UriProperty, "ImagePath");

                SfBorder border = new SfBorder()
                {
                    Style = (Style)GetResource(null, "ProfileBorderStyle"),
                    Content = new Image
                    {
                        WidthRequest = 40,
                        HeightRequest = 40,
                        Source = imageSource
                    }
                };
                border.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
                border.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");

                BadgeSetting badgeSetting = new BadgeSetting
                {
                    BadgeAlignment = Syncfusion.XForms.BadgeView.BadgeAlignment.End,
                    BadgePosition = Syncfusion.XForms.BadgeView.BadgePosition.BottomRight,
                    BadgeType = Syncfusion.XForms.BadgeView.BadgeType.None,
                    StrokeWidth = 1
                };
                badgeSetting.SetDynamicResource(BadgeSetting.BackgroundColorProperty, "Green");
                // The badge icon follows AvailableStatus through BadgeConverter; BadgeType None
                // keeps the badge from using a predefined colour scheme.
                badgeSetting.SetBinding(BadgeSetting.BadgeIconProperty, new Binding("AvailableStatus", converter: (IValueConverter)GetResource(null, "BadgeConverter")));
                badgeSetting.SetDynamicResource(BadgeSetting.StrokeProperty, "Gray-White");

                SfBadgeView badge = new SfBadgeView()
                {
                    StyleId = "BadgeView",
                    Content = border,
                    BadgeSettings = badgeSetting
                };

                // The badge spans column 0 and both rows (left 0, right 1, top 0, bottom 2), so
                // the photo sits beside both the name line and the message line.
                grid.Children.Add(badge, 0, 1, 0, 2);

                Label studentNameLabel = new Label
                {
                    FontFamily = (OnPlatform<string>)GetResource(null, "Montserrat-SemiBold"),
                    FontSize = 16,
                    HorizontalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.NoWrap,
                    LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.5
                };
                studentNameLabel.SetBinding(Label.TextProperty, "SenderName");
                studentNameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");

                grid.Children.Add(studentNameLabel, 1, 0);

                // Each row's icon label gets its own freshly loaded copy of LoginStyles, so the
                // dictionary is parsed again for every cell the template creates.
                Label messageLabel = new Label()
                {
                    StyleId = "MessageIcon",
                    Resources = LoadLoginStyles()
                };
                // Passing messageLabel lets the lookup find MessageIconStyle in the LoginStyles
                // dictionary merged into that label's own resources before falling back to the
                // page.
                messageLabel.Style = (Style)GetResource(messageLabel, "MessageIconStyle");
                // The label itself is the converter parameter, so GlyphConverter receives the
                // target view along with the MessageType value.
                messageLabel.SetBinding(Label.TextProperty, new Binding("MessageType", converter: (IValueConverter)GetResource(messageLabel, "GlyphConverter"), converterParameter: messageLabel));

                StackLayout stack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { messageLabel }
                };

                Label messageTextLabel = new Label()
                {
                    StyleId = "MessageLabel",
                    Style = (Style)GetResource(null, "MessageTextStyle")
                };
                // The same MessageType value drives both the icon and the text; TextConverter is
                // looked up without an element, so it must come from the page or application
                // resources.
                messageTextLabel.SetBinding(Label.TextProperty, new Binding("MessageType", converter: (IValueConverter)GetResource(null, "TextConverter"), converterParameter: messageTextLabel));

                stack.Children.Add(messageTextLabel);
                grid.Children.Add(stack, 1, 1);

                Label messageTimeLabel = new Label()
                {
                    Style = (Style)GetResource(null, "TimeTextStyle")
                };
                messageTimeLabel.SetBinding(Label.TextProperty, "Time");

                grid.Children.Add(messageTimeLabel, 2, 0);

                Label notificationLabel = new Label()
                {
                    StyleId = "NotificationLabel",
                    Resources = LoadLoginStyles()
                };
                notificationLabel.Style = (Style)GetResource(notificationLabel, "NotificationIconStyle");
                notificationLabel.SetBinding(Label.TextProperty, new Binding("NotificationType", converter: (IValueConverter)GetResource(notificationLabel, "GlyphConverter"), converterParameter: notificationLabel));

                grid.Children.Add(notificationLabel, 2, 1);

                // Each call of the factory builds a new grid, so no views are shared between rows.
                return new ViewCell { View = grid };
            });

            return template;
        }

        /// <summary>
        /// Wraps LoginStyles.xaml as a merged dictionary so keys from it are found through the
        /// returned dictionary's lookup.
        /// </summary>
        ResourceDictionary LoadLoginStyles()
        {
            ResourceDictionary loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", typeof(LiveStudentsPage).Assembly, null);

            ResourceDictionary resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(loginStyles);
            return resources;
        }

        /// <summary>
        /// Looks up a key first in the element's own resources, then in this page's, then in the
        /// application's; the last step uses the indexer, so a key missing everywhere throws rather
        /// than returning null.
        /// </summary>
        object GetResource(VisualElement element, string key)
        {
            object value;
            if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                return value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }

        private void BackButtonPressed(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
        }

        private void SearchButton_Clicked(object sender, EventArgs e)
        {
        }

        private void StudentsListView_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
        }

        private void OpenStudentDetail(object sender, EventArgs e)
        {
        }

        private void OpenRejectView(object sender, EventArgs e)
        {
        }

        private void AcceptButton_Clicked(object sender, EventArgs e)
        {
        }
    }
}
