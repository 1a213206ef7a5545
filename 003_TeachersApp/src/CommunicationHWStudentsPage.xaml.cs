using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using TeachersApp.DataService;
using TeachersApp.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using ImageCircle.Forms.Plugin.Abstractions;
using FFImageLoading.Forms;
using Syncfusion.XForms.Buttons;
using Acr.UserDialogs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : ContentPage
    {
        ObservableCollection<ChatDetail> ChatItems;
        /// <summary>
        /// The three tab collections are rebuilt on every load, and each row goes into exactly one
        /// of them.
        /// </summary>
        ObservableCollection<ChatDetail> ChatItems_Pending;
        ObservableCollection<ChatDetail> ChatItems_Viewed;
        ObservableCollection<ChatDetail> ChatItems_Submit;
        /// <summary>
        /// The homework record passed in. Every row's HWRecord points to this same object, so
        /// writes made through any row (isRead during the load, emp_id on selection) show up
        /// through all of them.
        /// </summary>
        eCommunications hwRecord;
        private List<Student> filteredStudentList = new List<Student>();
        public List<Student> SelectedStudents { get; set; }
        public CommunicationHWStudentsPage(eCommunications HWRecord)
        {
            // InitializeComponent must run first, because the XAML-named labels used below are
            // null until it creates them.
            InitializeComponent();
            hwRecord = HWRecord;
            TitleLabel.Text = "Home Work - Students";
            Title = "Home Work - Students";
            // The record's title is shown in the header label of each of the three tabs.
            ChapterLabel_Pending.Text = HWRecord.title;
            ChapterLabel_Viewed.Text = HWRecord.title;
            ChapterLabel_Submit.Text = HWRecord.title;
            // Called without await. The async void method runs until its first await, so the page
            // is built and shown while the fetch is still running, and the lists stay empty until
            // it finishes.
            GetStudentsList();
        }
        /// <summary>
        /// Fetches the students for this communication and sorts them into the three tabs. With no
        /// connection it only shows an alert and leaves the lists as they were. If the service
        /// returns null, it hides the loading overlay and shows the same alert.
        /// </summary>
        private async void GetStudentsList()
        {
            if(!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                // The black-masked loading overlay stays up until one of the two HideLoading calls
                // below runs.
                UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
                // Passes the signed-in user's school, session and campus, the selected class ids
                // from Constants, and a sort key of "Admission No|" followed by the category id.
                // Also passes this record's communication_id and the literal flags as they stand.
                List<StudentReport> StudentList = await App.TodoManager.GetHomeWorkStudentsByCommIdAsync(
                                    Constants.UserInfo.SchoolId,
                                    Constants.UserInfo.SessionId,
                                    Constants.UserInfo.CampusId,
                                    "All", "All", "Y", "Y", "Y", "", Constants.SelClsIds, 0, "Admission No|" + Constants.CategoryId.ToString(), hwRecord.communication_id);
                // Only a non-null list replaces the tab contents; a null result leaves any earlier
                // rows and tab titles untouched.
                if (StudentList != null)
                {
                    ChatItems = new ObservableCollection<ChatDetail>();
                    ChatItems_Pending = new ObservableCollection<ChatDetail>();
                    ChatItems_Viewed = new ObservableCollection<ChatDetail>();
                    ChatItems_Submit = new ObservableCollection<ChatDetail>();
                    // Each StudentReport field is reused for a row field. Course plus Section
                    // becomes the message, Father_Name becomes the number the call button dials,
                    // Mother_Name carries the status code, tDate gives the time, and Roll_No fills
                    // the Submit tag.
                    foreach (StudentReport student in StudentList)
                    {
                        // Changes the report in place. For example, Course "5" and Section "A"
                        // give "5 - A", which the row then shows as its message.
                        student.Course = student.Course + " - " + student.Section;
                        student.IsSelect = true;
                        ChatDetail ChatItem = new ChatDetail();
                        // The photo URI is the school id and student id under a fixed photo path,
                        // plus a ts query built from the current date and hour. Because the query
                        // changes with the clock, the URI-keyed image cache in the templates
                        // fetches a new copy once the stamp changes.
                        ChatItem.ImagePath = @"http://demo.school-photos.example/Photos/" + Constants.UserInfo.SchoolId.ToString() + @"/" + student.Student_Id.ToString() + @".jpg" + "?ts=" + DateTime.Now.ToString("yyyyMMddhh");
                        ChatItem.StudentId = student.Student_Id;
                        ChatItem.MessageType = "Text";
                        ChatItem.SenderName = student.Student_Name;
                        ChatItem.Message = student.Course;
                        ChatItem.Mobile = student.Father_Name;
                        ChatItem.NotificationType = "";
                        // Status "N" marks a student who has not opened the homework. The row
                        // shows the word "Pending" instead of a time, and the record's isRead is
                        // left as it was.
                        if (student.Mother_Name == "N")
                        {
                            ChatItem.Time = "Pending";
                            ChatItem.NotificationType = "";
                        }
                        else
                        {
                            // Any status other than "N" shows tDate as day/month and 24-hour time;
                            // for example, 5 March at 14:07 gives "05/03 14:07".
                            ChatItem.Time = student.tDate.ToString("dd/MM HH:mm");
                            if (student.Mother_Name == "Y" | student.Mother_Name == "R")
                            {
                                ChatItem.NotificationType = "";
                            }
                            else if (student.Mother_Name == "C")
                            {
                                // Only "C" rows get a tag; for example, Roll_No 2 gives
                                // "Submit(2)". The selection handler checks this text to decide
                                // whether to open the status page.
                                ChatItem.NotificationType = "Submit(" + student.Roll_No + ")";
                            }
                            // This is overwritten for each non-pending student, so after the loop
                            // isRead holds the status of the last such student in list order.
                            hwRecord.isRead = student.Mother_Name;
                        }
                        ChatItem.HWRecord = hwRecord;

                        // "Y", "R" or "S" go to View, and "C" goes to Submit. Everything else goes
                        // to Pending, including "N" and any unrecognised code. The Time check only
                        // rules out rows whose time text is "Pending", which happens only for "N".
                        // On bools, | and & evaluate both sides but give the same result as || and
                        // &&.
                        if ((student.Mother_Name == "Y" | student.Mother_Name == "R" | student.Mother_Name == "S") & ChatItem.Time != "Pending")
                        {
                            ChatItems_Viewed.Add(ChatItem);
                        }
                        else if (student.Mother_Name == "C" & ChatItem.Time != "Pending")
                        {
                            ChatItems_Submit.Add(ChatItem);
                        }
                        else
                        {
                            ChatItems_Pending.Add(ChatItem);
                        }
                    }
                    // The list views are pointed at the collections only after they are fully
                    // filled, so each view receives its complete set in one assignment.
                    StudentsPendingListView.ItemsSource = ChatItems_Pending;
                    StudentsViewedListView.ItemsSource = ChatItems_Viewed;
                    StudentsSubmitListView.ItemsSource = ChatItems_Submit;
                    // Tab titles carry the counts; for example, 4 pending, 7 viewed and 2
                    // submitted give "Pending (4)", "View (7)" and "Submit (2)". Indexes 0, 1 and
                    // 2 must match the tab order that the handlers below assume.
                    tabView.Items[0].Title = "Pending (" + ChatItems_Pending.Count.ToString() + ")";
                    tabView.Items[1].Title = "View (" + ChatItems_Viewed.Count.ToString() + ")";
                    tabView.Items[2].Title = "Submit (" + ChatItems_Submit.Count.ToString() + ")";
                    // The overlay is hidden only after the lists and titles are set, so the user
                    // never sees half-filled tabs behind it.
                    UserDialogs.Instance.HideLoading();
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                }
            }
        }
        /// <summary>
        /// Runs only in landscape (width greater than height). If the selected tab's search box is
        /// open, it is stretched to the full page width. Nothing is resized in portrait, and the
        /// other tabs' boxes keep their widths.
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
                else if (tabView.SelectedIndex == 2)
                {
                    if (SearchBox_Submit.IsVisible)
                    {
                        SearchBox_Submit.WidthRequest = width;
                    }
                }
            }
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs when a shrink animation finishes and swaps the selected tab's search box back out
        /// for its profile header. It reads tabView.SelectedIndex when the animation ends, so
        /// switching tabs during the 250 ms animation acts on the new tab, not the one that started
        /// it.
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
            else if (tabView.SelectedIndex == 2)
            {
                SearchBox_Submit.IsVisible = false;
                ProfileView_Submit.IsVisible = true;
            }
        }

        private void SearchButton_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs when an expand animation finishes and puts keyboard focus in the selected tab's
        /// search entry. The three checks are separate ifs, but at most one index can match.
        /// </summary>
        private void SearchExpandAnimationCompleted()
        {
            if (tabView.SelectedIndex == 0)
            {
                SearchEntry_Pending.Focus();
            }
            if (tabView.SelectedIndex == 1)
            {
                SearchEntry_Viewed.Focus();
            }
            if (tabView.SelectedIndex == 2)
            {
                SearchEntry_Submit.Focus();
            }
        }

        /// <summary>
        /// Opens the status page only for rows tagged "Submit". Pending and View rows have an empty
        /// NotificationType, so selecting them does nothing. Only the first newly added item is
        /// considered.
        /// </summary>
        private void StudentsListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            ChatDetail ChatItem=null;
            if (e.AddedItems.Count>0)
            {
                ChatItem = e.AddedItems[0] as ChatDetail;
            }

            if (ChatItem != null)
            {
                if (ChatItem.NotificationType.Contains("Submit"))
                {
                    // Sets emp_id on the shared homework record to the tapped student's id before
                    // navigating, so the record handed to the status page carries this student's
                    // id. The value stays on the record afterwards.
                    ChatItem.HWRecord.emp_id = ChatItem.StudentId;
                    // PushAsync is not awaited, so the handler returns while navigation continues.
                    Navigation.PushAsync(new CommunicationHWStatusPage(ChatItem.HWRecord));
                }
            }
        }

        /// <summary>
        /// Disposes all three Syncfusion list views, then pops the page with animation. The lists
        /// cannot be used after disposal, and the pop follows straight away.
        /// </summary>
        private void BackButtonPressed(object sender, EventArgs e)
        {
            StudentsPendingListView.Dispose();
            StudentsViewedListView.Dispose();
            StudentsSubmitListView.Dispose();
            Navigation.PopAsync(true);
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            // When the app setting is on, the iOSSafeArea view is set to the stored inset height
            // on every page size change. Otherwise its height stays as set in XAML.
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                this.iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private void VoiceCallSfButton_Clicked(object sender, EventArgs e)
        {
            // The button sits inside a row template, so its BindingContext is that row's
            // ChatDetail. Mobile holds the Father_Name value copied during the load, and a blank
            // value skips the dialer.
            var button = sender as SfButton;
            var chatItem = button.BindingContext as ChatDetail;
            if(chatItem!=null)
            {
                if (!string.IsNullOrWhiteSpace(chatItem.Mobile))
                {
                    PhoneDialer.Open(chatItem.Mobile);
                }
            }
        }

        /// <summary>
        /// Collapses the Pending search bar. Width animates from the title bar's width down to 0,
        /// and opacity follows width divided by that width; on a 400-wide bar the midpoint gives
        /// width 200 and opacity 0.5. The commit uses 16 ms steps over 250 ms, and the finish
        /// callback hides the box and brings back the profile header.
        /// </summary>
        private void BackButton_Pending_Clicked(object sender, EventArgs e)
        {

            // Without the title bar no animation runs, so SearchBoxAnimationCompleted never fires
            // and the box stays visible, though its text is still cleared.
            if (TitleBarPending != null)
            {

                new Animation(property =>
                {
                    SearchBox_Pending.WidthRequest = property;
                    var opacity = property / TitleBarPending.Width;
                    SearchBox_Pending.Opacity = opacity;

                }, TitleBarPending.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Pending, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            // The search text is cleared at once, before the shrink animation has played.
            SearchEntry_Pending.Text = string.Empty;
        }

        /// <summary>
        /// The box is made visible before growing from width 0, and the profile header is hidden so
        /// the two do not share the title bar. If TitleBarPending is null, the box appears at its
        /// current width and the entry is not focused.
        /// </summary>
        private void SearchButton_Pending_Clicked(object sender, EventArgs e)
        {
            SearchBox_Pending.IsVisible = true;
            ProfileView_Pending.IsVisible = false;
            if (TitleBarPending != null)
            {
                new Animation(property =>
                {
                    SearchBox_Pending.WidthRequest = property;
                    var opacity = property / TitleBarPending.Width;
                    SearchBox_Pending.Opacity = opacity;

                }, 0, TitleBarPending.Width, Easing.Linear)
                    .Commit(SearchBox_Pending, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }

        /// <summary>
        /// The same shrink sequence as the Pending tab, driven by TitleBar_Viewed's width. The
        /// animation name "Shrink" is scoped to SearchBox_Viewed, so it does not clash with the
        /// other tabs' animations.
        /// </summary>
        private void BackButton_Viewed_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Viewed != null)
            {

                new Animation(property =>
                {
                    SearchBox_Viewed.WidthRequest = property;
                    var opacity = property / TitleBar_Viewed.Width;
                    SearchBox_Viewed.Opacity = opacity;

                }, TitleBar_Viewed.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Viewed, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            SearchEntry_Viewed.Text = string.Empty;
        }

        /// <summary>
        /// The same expand sequence for the View tab. Running the range from 0 up to the title
        /// width makes opacity rise from 0 to 1.
        /// </summary>
        private void SearchButton_Viewed_Clicked(object sender, EventArgs e)
        {
            SearchBox_Viewed.IsVisible = true;
            ProfileView_Viewed.IsVisible = false;
            if (TitleBar_Viewed != null)
            {
                new Animation(property =>
                {
                    SearchBox_Viewed.WidthRequest = property;
                    var opacity = property / TitleBar_Viewed.Width;
                    SearchBox_Viewed.Opacity = opacity;

                }, 0, TitleBar_Viewed.Width, Easing.Linear)
                    .Commit(SearchBox_Viewed, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }

        /// <summary>
        /// The shrink sequence for the Submit tab, with the same steps and timing as the other two.
        /// </summary>
        private void BackButton_Submit_Clicked(object sender, EventArgs e)
        {
            if (TitleBar_Submit != null)
            {

                new Animation(property =>
                {
                    SearchBox_Submit.WidthRequest = property;
                    var opacity = property / TitleBar_Submit.Width;
                    SearchBox_Submit.Opacity = opacity;

                }, TitleBar_Submit.Width, 0, Easing.Linear)
                    .Commit(SearchBox_Submit, "Shrink", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchBoxAnimationCompleted();
                    });
            }
            SearchEntry_Submit.Text = string.Empty;
        }

        /// <summary>
        /// The expand sequence for the Submit tab. The finish callback focuses SearchEntry_Submit
        /// only if the Submit tab is still selected.
        /// </summary>
        private void SearchButton_Submit_Clicked(object sender, EventArgs e)
        {
            SearchBox_Submit.IsVisible = true;
            ProfileView_Submit.IsVisible = false;
            if (TitleBar_Submit != null)
            {
                new Animation(property =>
                {
                    SearchBox_Submit.WidthRequest = property;
                    var opacity = property / TitleBar_Submit.Width;
                    SearchBox_Submit.Opacity = opacity;

                }, 0, TitleBar_Submit.Width, Easing.Linear)
                    .Commit(SearchBox_Submit, "Expand", 16, 250, Easing.Linear, (p, q) =>
                    {
                        SearchExpandAnimationCompleted();
                    });
            }
        }

        /// <summary>
        /// Looks up a resource by key in the given dictionary, then the page's Resources, then the
        /// application's. The last step uses the indexer with no presence check, so a key missing
        /// everywhere raises an error from the application dictionary.
        /// </summary>
        private object FindResource(ResourceDictionary local, string key)
        {
            if (local != null && local.TryGetValue(key, out var value))
                return value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds one row in code as a grid of three columns (auto, star, auto) and two rows. The
        /// photo badge spans both rows on the left, name sits over message in the middle, and time
        /// sits over the notification tag on the right. Every child is bound by path, so the cell
        /// shows whichever ChatDetail becomes its BindingContext.
        /// </summary>
        private ViewCell CreateViewedMessageCell()
        {
            var cell = new ViewCell();

            var grid = new Grid
            {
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
            var badgeView = new SfBadgeView();
            Grid.SetRowSpan(badgeView, 2);

            var border = new SfBorder();
            // Dynamic resources keep the colours live, so changing "Gray-200" or "Gray-White" at
            // runtime updates existing cells.
            border.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-200");
            border.SetDynamicResource(SfBorder.BorderColorProperty, "Gray-White");
            border.Style = (Style)FindResource(null, "ProfileBorderStyle");

            var profileImage = new Image
            {
                HeightRequest = 40,
                WidthRequest = 40
            };
            // Cache entries last 14 days and are keyed on the bound URI, which is why the ts stamp
            // in ImagePath changes what gets fetched.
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
            // The badge icon comes from AvailableStatus through BadgeConverter. BadgeType None, a
            // Green background and a 1-wide Gray-White stroke draw it at the bottom right.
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
                FontFamily = (OnPlatform<string>)FindResource(null, "Montserrat-SemiBold"),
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

            // LoginStyles.xaml is loaded from this assembly and merged into a new dictionary on
            // each call, so every cell holds its own copy. MessageIconStyle and GlyphConverter are
            // looked up there first, then in page and application resources.
            var iconResources = new ResourceDictionary();
            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", typeof(CommunicationHWStudentsPage).GetTypeInfo().Assembly, null);
            iconResources.MergedDictionaries.Add(loginStyles);

            var messageIcon = new Label
            {
                Resources = iconResources
            };
            messageIcon.Style = (Style)FindResource(iconResources, "MessageIconStyle");
            // The converter gets the label itself as its parameter, along with MessageType, which
            // the load sets to "Text" for every row.
            messageIcon.SetBinding(Label.TextProperty, new Binding("MessageType", converter: (IValueConverter)FindResource(iconResources, "GlyphConverter"), converterParameter: messageIcon));
            messageLayout.Children.Add(messageIcon);

            var messageLabel = new Label();
            messageLabel.Style = (Style)FindResource(null, "MessageTextStyle");
            // The message label's text also comes from MessageType, through TextConverter, with
            // the label passed as parameter. It is not bound to the Message field the load fills.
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
            // The notification tag uses the same TimeTextStyle as the time label above it in the
            // right column.
            notificationLabel.Style = (Style)FindResource(null, "TimeTextStyle");
            notificationLabel.SetBinding(Label.TextProperty, "NotificationType");
            grid.Children.Add(notificationLabel);

            cell.View = grid;
            return cell;
        }

        #region ItemTemplate
        /// <summary>
        /// Builds the row with the same grid, bindings and resources as the other builders, but
        /// puts the badge at the top right. It registers the grid and four named children in a
        /// NameScope on the cell, using the same strings as their StyleIds.
        /// </summary>
        public object LoadDataTemplate()
        {
            var imageSource = new UriImageSource
            {
                CachingEnabled = true,
                CacheValidity = new TimeSpan(14, 0, 0, 0)
            };
            // The image binding has the same 14-day URI cache as CreateViewedMessageCell, so rows
            // from either builder share cached photos for the same ImagePath.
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
            Grid.SetRowSpan(badgeView, 2);

            var nameLabel = new Label
            {
                FontFamily = (OnPlatform<string>)LookupStaticResource("Montserrat-SemiBold"),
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
            // The icon style and converter are searched first in the label's own resources, which
            // hold the LoginStyles dictionary, then in the page and application.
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

            // Each cell gets its own NameScope, so the same five names can exist once per row
            // without clashing.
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
        /// Uses the same lookup order as FindResource, but takes the key first and makes the local
        /// dictionary optional.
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

        /// <summary>
        /// Builds the Pending row. Layout and bindings match the other two builders, with the badge
        /// at the top left. Names are registered on the cell's scope, and each StyleId is set to
        /// the same name only while it is still null.
        /// </summary>
        private object LoadPendingItemTemplate ()
        {
            var cell = new ViewCell();
            var root = new Grid();
            var BadgeView_Pending = new SfBadgeView();
            var MessageIcon_Pending = new Label();
            var MessageLabel_Pending = new Label();
            var NotificationLabel_Pending = new Label();

            INameScope scope = new NameScope();
            NameScope.SetNameScope(cell, scope);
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

            // The same per-cell LoginStyles load as in CreateViewedMessageCell, attached to the
            // icon label so its lookups find it first.
            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource (new Uri ("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml",
                typeof(CommunicationHWStudentsPage).GetTypeInfo().Assembly, null);
            var iconResources = new ResourceDictionary();
            iconResources.MergedDictionaries.Add (loginStyles);
            MessageIcon_Pending.Resources = iconResources;

            root.Padding = new Thickness (16, 12);
            root.ColumnSpacing = 16;
            root.RowSpacing = 2;
            root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
            root.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
            root.RowDefinitions.Add (new RowDefinition());
            root.RowDefinitions.Add (new RowDefinition());

            Grid.SetRowSpan (BadgeView_Pending, 2);
            var border = new SfBorder();
            ((IDynamicResourceHandler) border).SetDynamicResource (SfBorder.BackgroundColorProperty, "Gray-200");
            ((IDynamicResourceHandler) border).SetDynamicResource (SfBorder.BorderColorProperty, "Gray-White");
            // Inside this method, FindResource calls go to the local function at the end, which
            // hides the page method of the same name. Passing null skips the element step.
            border.Style = (Style) FindResource (null, "ProfileBorderStyle");
            var profileImage = new Image();
            profileImage.HeightRequest = 40;
            profileImage.WidthRequest = 40;
            var imageSource = new UriImageSource();
            imageSource.SetBinding (UriImageSource.UriProperty, new Binding ("ImagePath"));
            imageSource.CacheValidity = TimeSpan.FromDays (14);
            imageSource.CachingEnabled = true;
            profileImage.Source = imageSource;
            border.Content = profileImage;
            BadgeView_Pending.Content = border;

            var badgeSetting = new BadgeSetting();
            ((IDynamicResourceHandler) badgeSetting).SetDynamicResource (BadgeSetting.BackgroundColorProperty, "Green");
            // Setting values through their bindable properties has the same effect as the property
            // setters the other builders use.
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
            senderLabel.FontFamily = (OnPlatform<string>) FindResource (null, "Montserrat-SemiBold");
            senderLabel.FontSize = 14;
            senderLabel.HorizontalOptions = LayoutOptions.Start;
            senderLabel.LineBreakMode = LineBreakMode.WordWrap;
            // iOS gets -1, which leaves line height at the platform default; other platforms get
            // 1.2 times the font size.
            senderLabel.LineHeight = Device.RuntimePlatform == Device.iOS ? -1 : 1.2;
            senderLabel.SetBinding (Label.TextProperty, new Binding ("SenderName"));
            ((IDynamicResourceHandler) senderLabel).SetDynamicResource (Label.TextColorProperty, "Gray-900");
            root.Children.Add (senderLabel);

            var messageLayout = new StackLayout();
            Grid.SetRow (messageLayout, 1);
            Grid.SetColumn (messageLayout, 1);
            messageLayout.Orientation = StackOrientation.Horizontal;

            // Passing the icon label makes the local lookup check its Resources, where the
            // LoginStyles copy was just attached, before the page and application.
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

            Grid.SetRow (NotificationLabel_Pending, 1);
            Grid.SetColumn (NotificationLabel_Pending, 2);
            NotificationLabel_Pending.Style = (Style) FindResource (null, "TimeTextStyle");
            NotificationLabel_Pending.SetBinding (Label.TextProperty, new Binding ("NotificationType"));
            root.Children.Add (NotificationLabel_Pending);

            // The cell's View is set only after all children are in place, and the returned cell
            // has its NameScope and bindings ready for whichever ChatDetail it receives.
            cell.View = root;
            return cell;

            // Looks up a key in the element's Resources, then the page's, then the application's,
            // each with TryGetValue. Unlike the page-level helpers, it checks that
            // Application.Current exists. It throws KeyNotFoundException naming the key when no
            // dictionary has it.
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
