/*
 * Lists, for one communication record and one class, which students have viewed it and which have
 * not, in two tabs. The constructor stores the record and class id, gives both list views the same
 * code-built row template, then starts GetStudentsList. That method fetches student reports, turns
 * each into a ChatDetail, splits them into Pending and Viewed collections, binds them and writes
 * the counts into the tab titles. Each tab has a search box that expands and shrinks by animation;
 * the completion callbacks read tabView.SelectedIndex to choose which tab's controls to change.
 * Selecting a viewed row opens LearnStudentViewsPage, and template resources resolve through
 * FindTemplateResource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.BadgeView;
using Plugin.Connectivity;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnStudentsPage : ContentPage
    {
        ObservableCollection<ChatDetail> ChatItems;
        /// <summary>
        /// ChatItems_Pending and ChatItems_Viewed are the sources the two tabs bind to; each
        /// successful load replaces them with new collections rather than clearing the old ones.
        /// </summary>
        ObservableCollection<ChatDetail> ChatItems_Pending;
        ObservableCollection<ChatDetail> ChatItems_Viewed;
        /// <summary>
        /// The communication whose views are listed; its communication_id keys the server query,
        /// and each ChatDetail built from the reports gets it through HWRecord.
        /// </summary>
        eCommunications hwRecord;
        /// <summary>
        /// Sent to the query as a string in the class filter position.
        /// </summary>
        int classId;

        public LearnStudentsPage(eCommunications HWRecord, int ClassId)
        {
            // Must run first, because the named controls used below are not set until the XAML is
            // loaded.
            InitializeComponent();
            hwRecord = HWRecord;
            classId = ClassId;

            TitleLabel.Text = "Learn - Students";
            this.Title = "Learn - Students";

            ChapterLabel_Pending.Text = HWRecord.title;
            ChapterLabel_Viewed.Text = HWRecord.title;
            // Each call builds a separate DataTemplate from the same factory, so both tabs render
            // rows identically from ChatDetail properties.
            Students_PendingListView.ItemTemplate = CreateViewedListItemTemplate();
            Students_ViewedListView.ItemTemplate = CreateViewedListItemTemplate();

            // GetStudentsList is async void, so the constructor returns before any data arrives
            // and the lists stay empty until the awaited query completes.
            GetStudentsList();
        }

        /// <summary>
        /// Because it is async void, no caller can await it or catch its exceptions; it reports
        /// problems only through alerts.
        /// </summary>
        async void GetStudentsList()
        {
            // Checked before the loading overlay is shown, so the early return leaves no overlay
            // to hide.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            // Apart from classId and the communication id, the filter arguments are fixed strings;
            // the argument built with a pipe joins "Admission No" and Constants.CategoryId, so a
            // CategoryId of 3 sends "Admission No|3".
            List<StudentReport> studentReport = await App.TodoManager.GetHomeWorkStudentsByCommIdAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId, "All", "All", "Y", "Y", "Y", "", classId.ToString(), 0, "Admission No|" + Constants.CategoryId.ToString(), hwRecord.communication_id);

            // A null result is treated as a failure and gets the same alert as being offline; an
            // empty list still takes this branch and yields titles "Pending (0)" and "View (0)".
            if (studentReport != null)
            {
                ChatItems = new ObservableCollection<ChatDetail>();
                ChatItems_Pending = new ObservableCollection<ChatDetail>();
                ChatItems_Viewed = new ObservableCollection<ChatDetail>();
                foreach (StudentReport sr in studentReport)
                {
                    // Mutates the report itself, so a Course "X" with Section "A" becomes "X - A",
                    // which the row then shows as its message text.
                    sr.Course = sr.Course + " - " + sr.Section;

                    sr.IsSelect = true;
                    ChatDetail cd = new ChatDetail();
                    // The photo address is built from school id and student id plus a timestamp
                    // query; because "yyyyMMddhh" uses the 12-hour hh, 3 a.m. and 3 p.m. on one
                    // day give the same stamp, and the image cache keys on the full URI.
                    cd.ImagePath = "http://demo.school.example/Photos/" + Constants.UserInfo.SchoolId.ToString() + "/" + sr.Student_Id.ToString() + ".jpg?ts=" + DateTime.Now.ToString("yyyyMMddhh");
                    cd.StudentId = sr.Student_Id;
                    // MessageType feeds both the GlyphConverter and the TextConverter bindings in
                    // the row template.
                    cd.MessageType = "Text";
                    cd.SenderName = sr.Student_Name;
                    cd.Message = sr.Course;
                    // Mobile is filled from Father_Name, and that is the value the call button
                    // passes to the dialer.
                    cd.Mobile = sr.Father_Name;
                    // Only the exact value "N" marks a student as pending; any other value, null
                    // included, counts as viewed.
                    if (sr.Mother_Name == "N")
                    {
                        cd.Time = "Pending";
                        cd.NotificationType = "Sent";
                    }
                    else
                    {
                        // Day/month and 24-hour time, so 5 March at 14:07 shows as "05/03 14:07".
                        cd.Time = sr.tDate.ToString("dd/MM HH:mm");
                        cd.NotificationType = "Viewed";
                    }
                    cd.HWRecord = hwRecord;
                    // Tests the NotificationType set just above, so every report lands in exactly
                    // one of the two lists.
                    if(cd.NotificationType == "Viewed")
                    {
                        ChatItems_Viewed.Add(cd);
                    }
                    else
                    {
                        ChatItems_Pending.Add(cd);
                    }
                }
                // Bound only after the loop, so each list view receives its full collection at
                // once.
                Students_PendingListView.ItemsSource = ChatItems_Pending;
                Students_ViewedListView.ItemsSource = ChatItems_Viewed;
                // Assumes tabView has at least two items; 4 pending and 7 viewed give "Pending
                // (4)" and "View (7)".
                tabView.Items[0].Title = "Pending (" + ChatItems_Pending.Count.ToString() + ")";
                tabView.Items[1].Title = "View (" + ChatItems_Viewed.Count.ToString() + ")";

            }
            else
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            UserDialogs.Instance.HideLoading();

        }

        /// <summary>
        /// In landscape (width greater than height) the selected tab's search box, if open, is
        /// stretched to the page width; in portrait its WidthRequest is left as last set.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > height)
            {
                if (tabView.SelectedIndex == 0)
                {
                    if (SearchBox_Pending.IsVisible)
                    {
                        SearchBox_Pending.WidthRequest = width;
                    }
                }
                else if (tabView.SelectedIndex == 1)
                {
                    if (SearchBox_Viewed.IsVisible)
                    {
                        SearchBox_Viewed.WidthRequest = width;
                    }
                }
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when a shrink animation finishes; it reads SelectedIndex at that moment, not when
        /// the animation started, then hides that tab's search box and shows its profile header
        /// again.
        /// </summary>
        private void SearchBoxAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchBox_Pending.IsVisible = false;
                ProfileView_Pending.IsVisible = true;
            }
            else if (tabView.SelectedIndex == 1)
            {
                SearchBox_Viewed.IsVisible = false;
                ProfileView_Viewed.IsVisible = true;
            }

        }

        private void SearchButton_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Focus is given only after the expand animation ends, so the entry is at full width when
        /// the keyboard opens.
        /// </summary>
        private void SearchExpandAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchEntry_Pending.Focus();
            }
            else if (tabView.SelectedIndex == 1)
            {
                SearchEntry_Viewed.Focus();
            }
        }

        /// <summary>
        /// Only the first added item is used, and only rows marked "Viewed" navigate; tapping a
        /// pending row does nothing.
        /// </summary>
        void StudentsListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ChatDetail item = null;
            if (e.AddedItems.Count > 0)
            {
                item = e.AddedItems[0] as ChatDetail;
            }
            if (item != null)
            {
                if (item.NotificationType == "Viewed")
                {
                    // Overwrites emp_id on the shared record with the student id before
                    // navigating; the new page itself receives the communication id and student id
                    // as arguments.
                    item.HWRecord.emp_id = item.StudentId;
                    Navigation.PushAsync(new LearnStudentViewsPage(item.HWRecord.communication_id, item.StudentId));
                }
            }
        }

        void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops with animation; the returned task is not awaited.
            Navigation.PopAsync(true);
        }

        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // Runs on every size change; when the safe area is enabled, the spacer is resized to
            // the height held in AppSettings.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        void VoiceCallSfButton_Clicked(object sender, EventArgs e)
        {
            // The button sits inside a row template, so its BindingContext is that row's
            // ChatDetail; any other context gives null and the handler does nothing.
            ChatDetail cd = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as ChatDetail;
            if (cd != null)
            {
                // Skips a null, empty or blank Mobile, so only a real value reaches the dialer.
                if (!string.IsNullOrWhiteSpace(cd.Mobile))
                {
                    Xamarin.Essentials.PhoneDialer.Open(cd.Mobile);
                }
            }
        }

        /// <summary>
        /// Animates the search box width from the title bar's width down to 0 over 250 ms in 16 ms
        /// steps, with opacity equal to width divided by bar width; halfway on a 300-wide bar that
        /// is width 150 and opacity 0.5.
        /// </summary>
        private void BackButton_Viewed_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Viewed != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Viewed.WidthRequest = property;
                        opacity = property / (TitleBar_Viewed.Width);
                        SearchBox_Viewed.Opacity = opacity;
                    },
                    TitleBar_Viewed.Width, 0, Easing.Linear);
                // The completion callback hides the box and restores the header only once the
                // shrink ends.
                animation.Commit(SearchBox_Viewed, "Shrink", 16, 250, Easing.Linear, (p, q) => SearchBoxAnimationCompleted());
            }
            // The text is cleared at once, not after the animation.
            SearchEntry_Viewed.Text = string.Empty;
        }

        private void SearchButton_Viewed_Clicked(object sender, EventArgs e)
        {
            // The box must be visible and the header hidden before expanding, or the width changes
            // would not be seen.
            SearchBox_Viewed.IsVisible = true;
            ProfileView_Viewed.IsVisible = false;
            if (TitleBar_Viewed != null)
            {
                Double opacity;
                // Mirror of the shrink: width goes from 0 to the title bar's width and opacity
                // from 0 to 1.
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Viewed.WidthRequest = property;
                        opacity = property / (TitleBar_Viewed.Width);
                        SearchBox_Viewed.Opacity = opacity;
                    },
                    0, TitleBar_Viewed.Width, Easing.Linear);
                animation.Commit(SearchBox_Viewed, "Expand", 16, 250, Easing.Linear, (p, q) => SearchExpandAnimationCompleted());
            }
        }

        /// <summary>
        /// Same shrink behaviour as the Viewed handler, applied to the Pending tab's controls.
        /// </summary>
        private void BackButton_Pending_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Pending != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Pending.WidthRequest = property;
                        opacity = property / (TitleBar_Pending.Width);
                        SearchBox_Pending.Opacity = opacity;
                    },
                    TitleBar_Pending.Width, 0, Easing.Linear);
                animation.Commit(SearchBox_Pending, "Shrink", 16, 250, Easing.Linear, (p, q) => SearchBoxAnimationCompleted());
            }
            SearchEntry_Pending.Text = string.Empty;
        }

        /// <summary>
        /// Same expand behaviour as the Viewed handler, applied to the Pending tab's controls.
        /// </summary>
        private void SearchButton_Pending_Clicked(object sender, EventArgs e)
        {
            SearchBox_Pending.IsVisible = true;
            ProfileView_Pending.IsVisible = false;
            if (TitleBar_Pending != null)
            {
                Double opacity;
                Animation animation = new Animation(
                    (property) =>
                    {
                        SearchBox_Pending.WidthRequest = property;
                        opacity = property / (TitleBar_Pending.Width);
                        SearchBox_Pending.Opacity = opacity;
                    },
                    0, TitleBar_Pending.Width, Easing.Linear);
                animation.Commit(SearchBox_Pending, "Expand", 16, 250, Easing.Linear, (p, q) => SearchExpandAnimationCompleted());
            }
        }

        /// <summary>
        /// Builds a rounded, gradient-filled border holding three icon buttons in Auto-width
        /// columns; their commands bind to properties on Students_PendingListView's BindingContext,
        /// and the call button also has the Clicked handler attached.
        /// </summary>
        private object LoadDataTemplate()
        {
            var root = new Syncfusion.XForms.Border.SfBorder() { BorderColor = (Color)Application.Current.Resources["Transparent"], BorderWidth = 0, Margin = new Thickness(0, 8), CornerRadius = new Thickness(30, 0, 0, 30) };
            root.SetDynamicResource(Syncfusion.XForms.Border.SfBorder.BackgroundColorProperty, "PrimaryColor");
            var gradientview = new Syncfusion.XForms.Graphics.SfGradientView() { Style = (Style)Application.Current.Resources["GradientViewStyle"] };
            var grid = new Grid() { };
            grid.Children.Add(gradientview);
            // ConvertFromInvariantString("Auto") yields GridLength.Auto, so all three columns and
            // the single row size to their content.
            var grid2 = new Grid() { Padding = new Thickness(15, 0), ColumnSpacing = 14, VerticalOptions = LayoutOptions.Center, ColumnDefinitions = { new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }, new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") }, new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") } }, RowDefinitions = { new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") } } };
            var voiceCallSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["PhoneFill"] } };
            voiceCallSfButton.Clicked += VoiceCallSfButton_Clicked;
            voiceCallSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.MakeVoiceCallCommand", source: Students_PendingListView));
            grid2.Children.Add(voiceCallSfButton);
            var videoCallSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["Video"] } };
            videoCallSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.MakeVideoCallCommand", source: Students_PendingListView));
            // Children.Add with column and row already places the button at column 1, row 0; the
            // SetColumn and SetRow calls that follow state the same position.
            grid2.Children.Add(videoCallSfButton, 1, 0);
            Grid.SetColumn(videoCallSfButton, 1);
            Grid.SetRow(videoCallSfButton, 0);
            var settingsSfButton = new Syncfusion.XForms.Buttons.SfButton() { Style = (Style)Application.Current.Resources["SwipeTemplateBorderStyle"], Content = new Label() { Style = (Style)Application.Current.Resources["SwipeTemplateButtonStyle"], Text = (string)Application.Current.Resources["Settings"] } };
            settingsSfButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty, new Binding("BindingContext.ShowSettingsCommand", source: Students_PendingListView));
            grid2.Children.Add(settingsSfButton, 2, 0);
            Grid.SetColumn(settingsSfButton, 2);
            Grid.SetRow(settingsSfButton, 0);
            grid.Children.Add(grid2);
            root.Content = grid;
            return root;
        }

        /// <summary>
        /// The factory runs once per cell; column 0 holds the photo badge across both rows, column
        /// 1 the name over the message, and column 2 the time over the notification icon.
        /// </summary>
        private DataTemplate CreateViewedListItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    StyleId = "Grid",
                    Padding = new Thickness(16, 12),
                    ColumnSpacing = 16,
                    RowSpacing = 2
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition());
                grid.RowDefinitions.Add(new RowDefinition());

                // Profile picture with availability badge
                var badgeView = new SfBadgeView { StyleId = "BadgeView_Viewed" };
                Grid.SetRowSpan(badgeView, 2);

                var profileBorder = new SfBorder();
                profileBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
                profileBorder.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");
                // Each lookup returns null when the key is missing, and the Style cast passes that
                // null through unchanged.
                profileBorder.Style = (Style)FindTemplateResource("ProfileBorderStyle");

                var profileImageSource = new UriImageSource
                {
                    CacheValidity = TimeSpan.FromDays(14),
                    CachingEnabled = true
                };
                // The URI is bound per row from ImagePath, and the 14-day cache means an image is
                // fetched again only when its URI differs.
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
                // The badge icon comes from the row's AvailableStatus through the BadgeConverter
                // looked up from page or app resources.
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
                senderNameLabel.FontFamily = (OnPlatform<string>)FindTemplateResource("Montserrat-SemiBold");
                senderNameLabel.FontSize = 14;
                senderNameLabel.HorizontalOptions = LayoutOptions.Start;
                senderNameLabel.LineBreakMode = LineBreakMode.WordWrap;
                // iOS gets -1 here, other platforms a line height of 1.2.
                senderNameLabel.LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2;
                senderNameLabel.SetBinding(Label.TextProperty, "SenderName");
                senderNameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
                grid.Children.Add(senderNameLabel);

                // Message type icon and text
                var messageStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(messageStack, 1);
                Grid.SetColumn(messageStack, 1);

                var messageIcon = new Label { StyleId = "MessageIcon_Viewed" };
                // Every message icon gets its own freshly loaded LoginStyles dictionary, so its
                // style and GlyphConverter are searched there before page and app resources; the
                // label itself is passed as converter parameter.
                messageIcon.Resources = CreateLoginStylesResources();
                messageIcon.Style = (Style)FindTemplateResource("MessageIconStyle", messageIcon.Resources);
                messageIcon.SetBinding(Label.TextProperty,
                    new Binding("MessageType",
                        converter: (IValueConverter)FindTemplateResource("GlyphConverter", messageIcon.Resources),
                        converterParameter: messageIcon));
                messageStack.Children.Add(messageIcon);

                var messageLabel = new Label { StyleId = "MessageLabel_Viewed" };
                // With no local dictionary, this style and the TextConverter come from the page or
                // application resources.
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
                // Loads its own LoginStyles copy, like the message icon, so NotificationIconStyle
                // and GlyphConverter resolve there first.
                notificationLabel.Resources = CreateLoginStylesResources();
                notificationLabel.Style = (Style)FindTemplateResource("NotificationIconStyle", notificationLabel.Resources);
                notificationLabel.SetBinding(Label.TextProperty,
                    new Binding("NotificationType",
                        converter: (IValueConverter)FindTemplateResource("GlyphConverter", notificationLabel.Resources),
                        converterParameter: notificationLabel));
                grid.Children.Add(notificationLabel);

                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// Loads LoginStyles.xaml from this page's assembly into one dictionary and wraps it as a
        /// merged dictionary of an outer one; callers assign the outer one to a label's Resources
        /// and search it by key.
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
        /// Searches the given local dictionary, then the page's resources, then the application's,
        /// returning the first hit; with no match anywhere it returns null, which the callers'
        /// reference casts pass through.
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
