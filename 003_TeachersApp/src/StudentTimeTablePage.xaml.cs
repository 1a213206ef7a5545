/*
 * Builds a student timetable page entirely in code, with an action bar and two tabs, "Today" and
 * "Week", each holding a grouped list. The constructor builds the view tree first and then starts
 * an asynchronous load that fetches the student's timetable entries. Each entry is copied into an
 * eCommunications item whose fields the item cells bind to by name. Every entry goes to the week
 * list, grouped by day name, and entries for the current weekday also go to the today list,
 * grouped by a date string. Each cell shows time, subject and faculty, plus a LIVE button that
 * opens the entry's link.
 */
using Acr.UserDialogs;
using Plugin.Connectivity;
using Syncfusion.ListView.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using TeachersApp.Behaviors.Chat;
using TeachersApp.Converters;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentTimeTablePage : ContentPage
    {
        #region Fields
        /// <summary>
        /// Top row of the root grid; it starts at height 0 and ContentPage_SizeChanged raises it to
        /// the app's safe-area height.
        /// </summary>
        RowDefinition iOSSafeArea;
        Grid ActionBarContent;
        Label TitleLabel;
        SfBorder HostViewContainer;
        SfTabView tabView;
        /// <summary>
        /// List shown in the "Today" tab.
        /// </summary>
        SfListView PendingListView;
        /// <summary>
        /// List shown in the "Week" tab.
        /// </summary>
        SfListView CompletedListView;
        #endregion

        #region Constructor
        public StudentTimeTablePage()
        {
            InitializeComponent();
            // The label exists only after InitializeComponent has run, so the text is set here
            // rather than at declaration.
            TitleLabel.Text = "Time Table";
            // The method is async void and returns at its first await, so the group descriptors
            // below are normally added before the items arrive.
            GetTimeTableList();
            // Groups today's items by content_type, which holds the formatted current date, so the
            // tab shows a single date header.
            PendingListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "content_type"
            });
            // Groups the week's items by content_ext, which holds each entry's Day value, giving
            // one header per day.
            CompletedListView.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "content_ext"
            });

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads timetable entries and fills both lists. With no connection it shows an alert and
        /// returns before the loading overlay appears.
        /// </summary>
        private async void GetTimeTableList()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            // The six identifiers of the signed-in student come from Constants.UserInfo.
            List<TimeTableBO> _timetable = await App.TodoManager.GetTimeTableListAsync(
                Constants.UserInfo.StudentId,
                   Constants.UserInfo.SchoolId,
                   Constants.UserInfo.ClassId,
                   Constants.UserInfo.LFourId,
                   Constants.UserInfo.CampusId,
                   Constants.UserInfo.SessionId);

            List<eCommunications> _TodayTimeTable = new List<eCommunications>();
            List<eCommunications> _weekTimeTable = new List<eCommunications>();
            foreach (var item in _timetable)
            {
                // The item cells bind to these eCommunications fields: title is the period time,
                // content_url_local is the subject, description is the faculty, and message_Id is
                // the class link.
                eCommunications _timetable1 = new eCommunications();
                _timetable1.title = item.PTime;
                _timetable1.content_url_local = item.Subject;
                _timetable1.description = item.Faculty;
                _timetable1.message_Id = item.Link;
                // The live-class button shows only when the link is not null or an empty string.
                if (string.IsNullOrEmpty(item.Link))
                {
                    _timetable1.IsVisible = false;
                }
                else
                {
                    _timetable1.IsVisible = true;
                }
                // Fixed display values: fileName binds to the frame outline colour, remarks1 to
                // the button text, and remarks2 and remarks3 to the button's gradient stops.
                _timetable1.isDownload = "";
                _timetable1.content_ext = item.Day;
                _timetable1.fileName = "#f54e5e";
                _timetable1.remarks1 = "LIVE";
                _timetable1.remarks2 = "#f54e5e";
                _timetable1.remarks3 = "#e83f94";
                // The same item instance can also be added to the today list, so both lists share
                // it.
                _weekTimeTable.Add( _timetable1);

                // The weekday name comes from the current culture. For example, "Monday"
                // upper-cases to "MONDAY" and matches an entry whose Day is "monday". Because
                // Contains is used, a Day string that names several days matches each of them.
                string day = DateTime.Now.ToString("dddd").ToUpper();
                if (item.Day.ToUpper().Contains(day))
                {
                    // Only today's items get a content_type, which is the key PendingListView
                    // groups on.
                    _timetable1.content_type =DateTime.Now.ToString("dd/MMM/yyyy");
                    _TodayTimeTable.Add(_timetable1);
                }

            }

            if (_TodayTimeTable == null)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                // The lists receive the filled collections in one step, after all grouping keys
                // are set.
                PendingListView.ItemsSource = _TodayTimeTable;
                CompletedListView.ItemsSource = _weekTimeTable;
            }


            UserDialogs.Instance.HideLoading();
        }

        private void tabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
        }



        /// <summary>
        /// Builds, in code, the view tree and resources that XAML would build. Resources are set
        /// before any FindStaticResource call because that lookup reads them. The root grid has
        /// four rows: safe area (0), action bar (50), spacer (10) and content (star). The header
        /// gradient spans rows 0–2, and the rounded content border spans rows 2–3 so its top
        /// corners overlap the gradient. This method assigns TitleLabel, tabView and both list
        /// fields, so the constructor must call it before using them.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            var assembly = typeof(StudentTimeTablePage).Assembly;

            var loginStyles = new ResourceDictionary();
            loginStyles.SetAndLoadSource(new Uri("LoginStyles.xaml", UriKind.RelativeOrAbsolute), "LoginStyles.xaml", assembly, null);
            resources.MergedDictionaries.Add(loginStyles);

            var communicationStyles = new ResourceDictionary();
            communicationStyles.SetAndLoadSource(new Uri("Styles/CommunicationStyles.xaml", UriKind.RelativeOrAbsolute), "Styles/CommunicationStyles.xaml", assembly, null);
            resources.MergedDictionaries.Add(communicationStyles);

            var backgroundColor = Color.White;
            var borderColor = Color.FromHex("#E1E1E1");
            resources.Add("BackgroundColor", backgroundColor);
            resources.Add("BorderColor", borderColor);

            var internalViewStyle = new Style(typeof(ContentView));
            internalViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = backgroundColor });
            internalViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            internalViewStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
            resources.Add("InternalViewStyle", internalViewStyle);

            var borderStyle = new Style(typeof(ContentView));
            borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = borderColor });
            borderStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
            resources.Add("BorderStyle", borderStyle);

            var startStop = new SfGradientStop { Offset = 0 };
            ApplyDynamicResource(startStop, SfGradientStop.ColorProperty, "PrimaryColor");
            var endStop = new SfGradientStop { Offset = 1 };
            ApplyDynamicResource(endStop, SfGradientStop.ColorProperty, "PrimaryGradient");
            var gradientBrush = new SfLinearGradientBrush();
            gradientBrush.GradientStops.Add(startStop);
            gradientBrush.GradientStops.Add(endStop);
            var gradientViewStyle = new Style(typeof(SfGradientView));
            gradientViewStyle.Setters.Add(new Setter { Property = SfGradientView.BackgroundBrushProperty, Value = gradientBrush });
            resources.Add(gradientViewStyle);

            resources.Add("gridtheme", new DataGridTheme());
            resources.Add("DateTimeToStringConverter", new DateTimeToStringConverter());

            Resources = resources;
            SizeChanged += ContentPage_SizeChanged;
            Title = "Class Time Table";
            Style = (Style)FindStaticResource("ContentPageStyle2");

            var rootGrid = new Grid { RowSpacing = 0 };
            iOSSafeArea = new RowDefinition { Height = 0 };
            rootGrid.RowDefinitions.Add(iOSSafeArea);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 10 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerBackground = new SfGradientView();
            Grid.SetRow(headerBackground, 0);
            Grid.SetRowSpan(headerBackground, 3);
            rootGrid.Children.Add(headerBackground);

            ActionBarContent = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(ActionBarContent, 1);
            ActionBarContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ActionBarContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var titleBar = new Grid();
            Grid.SetColumn(titleBar, 0);
            titleBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            titleBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backButton = new Button();
            Grid.SetColumn(backButton, 0);
            backButton.Clicked += BackButtonPressed;
            backButton.Style = (Style)FindStaticResource("ActionBarBackButtonStyle");
            titleBar.Children.Add(backButton);

            TitleLabel = new Label { Margin = new Thickness(-10, 0, 0, 0) };
            Grid.SetColumn(TitleLabel, 1);
            TitleLabel.Style = (Style)FindStaticResource("ActionBarLabelStyle");
            TitleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            TitleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            titleBar.Children.Add(TitleLabel);

            ActionBarContent.Children.Add(titleBar);
            rootGrid.Children.Add(ActionBarContent);

            HostViewContainer = new SfBorder
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 0,
                Padding = new Thickness(0, 10, 0, 0),
                CornerRadius = new Thickness(10, 10, 0, 0)
            };
            Grid.SetRow(HostViewContainer, 2);
            Grid.SetRowSpan(HostViewContainer, 2);
            ApplyDynamicResource(HostViewContainer, SfBorder.BackgroundColorProperty, "Gray-White");

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var contentBackground = new SfGradientView();
            Grid.SetRowSpan(contentBackground, 1);
            contentBackground.Style = (Style)FindStaticResource("SfGradientViewStyleWhite");
            contentGrid.Children.Add(contentBackground);

            var tabGrid = new Grid { Margin = new Thickness(5, 5, 5, 5) };
            tabGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            tabView = new SfTabView { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(tabView, 0);
            tabView.SetBinding(SfTabView.SelectedIndexProperty, "SelectedIndex");
            tabView.SelectionChanged += tabView_SelectionChanged;

            var selectionIndicator = new SelectionIndicatorSettings { StrokeThickness = 3 };
            ApplyDynamicResource(selectionIndicator, SelectionIndicatorSettings.ColorProperty, "PrimaryColor");
            tabView.SelectionIndicatorSettings = selectionIndicator;

            PendingListView = CreateTimeTableListView(LoadPendingGroupHeaderTemplate, LoadPendingItemTemplate);
            tabView.Items.Add(CreateTimeTableTab("Today", PendingListView));

            CompletedListView = CreateTimeTableListView(LoadCompletedGroupHeaderTemplate, LoadCompletedItemTemplate);
            tabView.Items.Add(CreateTimeTableTab("Week", CompletedListView));

            tabGrid.Children.Add(tabView);
            contentGrid.Children.Add(tabGrid);
            HostViewContainer.Content = contentGrid;
            rootGrid.Children.Add(HostViewContainer);

            Content = rootGrid;
        }

        /// <summary>
        /// Each list uses DataTemplate(Func&lt;object&gt;), so the given function runs once per
        /// realised row or header and returns a fresh view. Sticky headers keep the current group's
        /// header visible while scrolling.
        /// </summary>
        SfListView CreateTimeTableListView(Func<object> loadGroupHeader, Func<object> loadItem)
        {
            var listView = new SfListView
            {
                FocusBorderThickness = new Thickness(0),
                AutoFitMode = Syncfusion.ListView.XForms.AutoFitMode.DynamicHeight,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                IsScrollBarVisible = false,
                IsStickyFooter = true,
                IsStickyHeader = true,
                ItemSpacing = new Thickness(0),
                VerticalOptions = LayoutOptions.Fill
            };
            listView.Behaviors.Add(new ChatMessageListViewBehavior());
            listView.GroupHeaderTemplate = new DataTemplate(loadGroupHeader);
            listView.ItemTemplate = new DataTemplate(loadItem);
            return listView;
        }

        /// <summary>
        /// The tab title colour and selection colour are dynamic resources, so they follow theme
        /// changes. The list is wrapped in a ScrollView that becomes the tab's content.
        /// </summary>
        SfTabItem CreateTimeTableTab(string title, SfListView listView)
        {
            var tabItem = new SfTabItem { Title = title };
            ApplyDynamicResource(tabItem, SfTabItem.SelectionColorProperty, "PrimaryColor");
            // A direct cast: if the key holds something other than OnPlatform<string>, this throws
            // InvalidCastException.
            tabItem.TitleFontFamily = (OnPlatform<string>)FindStaticResource("Montserrat-SemiBold");
            tabItem.TitleFontSize = 14;
            ApplyDynamicResource(tabItem, SfTabItem.TitleFontColorProperty, "Gray-700");

            var scrollView = new ScrollView { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(scrollView, 0);
            scrollView.Content = listView;
            tabItem.Content = scrollView;
            return tabItem;
        }

        /// <summary>
        /// Looks in page resources first, then in application resources, and returns null when
        /// neither has the key. Callers cast the result directly.
        /// </summary>
        object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Uses the internal dynamic-resource handler that BindableObject implements. This links
        /// the property to the resource key, so the property updates whenever the resource changes.
        /// </summary>
        static void ApplyDynamicResource(BindableObject target, BindableProperty property, string key)
        {
            ((Xamarin.Forms.Internals.IDynamicResourceHandler)target).SetDynamicResource(property, key);
        }

        /// <summary>
        /// Returns a new template whose label binds Text to "Key", the group key the list's
        /// GroupDescriptor produces. For the today list this is the date, and for the week list it
        /// is the day.
        /// </summary>
        private DataTemplate CreateTimeTableGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    Margin = new Thickness(0, 16, 0, 0)
                };

                object fontFamily;
                // Takes the font from page resources first, then from the application. The value
                // is applied only as a string.
                if ((Resources != null && Resources.TryGetValue("Montserrat-Medium", out fontFamily))
                    || (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("Montserrat-Medium", out fontFamily)))
                {
                    label.FontFamily = fontFamily as string;
                }

                label.FontSize = 16;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.LineHeight = 1.5;
                label.SetBinding(Label.TextProperty, "Key");
                label.FontAttributes = FontAttributes.Bold;
                label.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return label;
            });
        }

        /// <summary>
        /// This and LoadCompletedGroupHeaderTemplate are identical; each call builds the template
        /// and instantiates one header label.
        /// </summary>
        object LoadPendingGroupHeaderTemplate()
        {
            return CreateTimeTableGroupHeaderTemplate().CreateContent();
        }

        object LoadCompletedGroupHeaderTemplate()
        {
            return CreateTimeTableGroupHeaderTemplate().CreateContent();
        }

        /// <summary>
        /// Both tabs use the same cell layout from LoadDataTemplate.
        /// </summary>
        object LoadPendingItemTemplate()
        {
            return LoadDataTemplate();
        }

        object LoadCompletedItemTemplate()
        {
            return LoadDataTemplate();
        }

        #region DataTemplate
        private static readonly Color TextGray = new Color(0.278431385755539, 0.278431385755539, 0.278431385755539);

        /// <summary>
        /// Builds one timetable cell: a frame whose outline colour is bound, containing a 3-column
        /// by 5-row grid. Row 0 holds the time label and the LIVE button, rows 1 and 3 are 1-unit
        /// dividers, row 2 shows the subject and row 4 shows the faculty.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var viewCell = new ViewCell();

            var cellGrid = new Grid
            {
                Padding = new Thickness(2.0),
                Margin = new Thickness(1.0),
                BackgroundColor = new Color(0.941176474094391, 0.941176474094391, 0.941176474094391)
            };

            // The shadow is turned off on iOS and macOS and left on everywhere else.
            var frame = new Frame
            {
                CornerRadius = 2f,
                Padding = new Thickness(1.0),
                Margin = new Thickness(1.0),
                HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS
            };
            // OutlineColor binds to fileName, which GetTimeTableList fills with a hex colour
            // string.
            frame.SetBinding(Frame.OutlineColorProperty, "fileName");

            var contentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0.0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var grid = new Grid { RowSpacing = 0.0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var layoutGrid = new Grid { RowSpacing = 0.0 };
            // The first column has zero width; only the spacer grid sits in it, and dividers and
            // detail labels span across it.
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // A fixed 120-unit column holds the LIVE button.
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var spacerGrid = new Grid();
            Grid.SetRow(spacerGrid, 0);
            Grid.SetColumn(spacerGrid, 0);
            layoutGrid.Children.Add(spacerGrid);

            var titleGrid = new Grid
            {
                RowSpacing = 1.0,
                Padding = new Thickness(5.0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(titleGrid, 0);
            Grid.SetColumn(titleGrid, 1);
            titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var titleLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = TextGray,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "title");
            // A null size keeps the platform's default font size.
            double? titleFontSize = TitleFontSize();
            if (titleFontSize.HasValue)
                titleLabel.FontSize = titleFontSize.Value;
            titleGrid.Children.Add(titleLabel);
            layoutGrid.Children.Add(titleGrid);

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(buttonGrid, 0);
            Grid.SetColumn(buttonGrid, 2);

            var statusButton = new Syncfusion.XForms.Buttons.SfButton
            {
                Margin = new Thickness(2.0, 2.0, 2.0, 2.0)
            };
            statusButton.Clicked += StatusButton_Clicked;
            // FindStyle returns null when the key is missing or holds another type, which leaves
            // the button with its default style.
            statusButton.Style = FindStyle("SfGradientButtonStyleLive");
            statusButton.SetValue(Syncfusion.XForms.Border.SfBorder.CornerRadiusProperty, new Thickness(1.0));
            // The button shows only for items whose IsVisible is true, that is, items with a
            // non-empty link.
            statusButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");
            statusButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.TextProperty, "remarks1");
            statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.HorizontalTextAlignmentProperty, TextAlignment.Center);
            statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.VerticalTextAlignmentProperty, TextAlignment.Center);

            var gradientBrush = new Syncfusion.XForms.Graphics.SfLinearGradientBrush();
            var startStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 0.0 };
            // The two gradient stops bind to remarks2 and remarks3, so each item sets its own
            // button colours.
            startStop.SetBinding(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "remarks2");
            gradientBrush.GradientStops.Add(startStop);
            var endStop = new Syncfusion.XForms.Graphics.SfGradientStop { Offset = 1.0 };
            endStop.SetBinding(Syncfusion.XForms.Graphics.SfGradientStop.ColorProperty, "remarks3");
            gradientBrush.GradientStops.Add(endStop);
            statusButton.SetValue(Syncfusion.XForms.Buttons.SfButton.BackgroundGradientProperty, gradientBrush);

            buttonGrid.Children.Add(statusButton);
            layoutGrid.Children.Add(buttonGrid);

            layoutGrid.Children.Add(CreateDivider(1));
            layoutGrid.Children.Add(CreateDetailLabel(2, "content_url_local"));
            layoutGrid.Children.Add(CreateDivider(3));
            layoutGrid.Children.Add(CreateDetailLabel(4, "description"));

            grid.Children.Add(layoutGrid);
            contentGrid.Children.Add(grid);
            frame.Content = contentGrid;
            cellGrid.Children.Add(frame);
            viewCell.View = cellGrid;

            // Registers the frame, the grid and the button in a name scope on the cell, so
            // FindByName works on them within that cell. StyleId is filled only if it has not
            // already been set.
            var nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, nameScope);
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("frame", frame);
            if (frame.StyleId == null)
                frame.StyleId = "frame";
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("grid", grid);
            if (grid.StyleId == null)
                grid.StyleId = "grid";
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("StatusButton", statusButton);
            if (statusButton.StyleId == null)
                statusButton.StyleId = "StatusButton";

            return viewCell;
        }

        /// <summary>
        /// Like FindStaticResource, but it uses 'as', so a value that is not a Style gives null
        /// instead of throwing.
        /// </summary>
        private Xamarin.Forms.Style FindStyle(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Xamarin.Forms.Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Xamarin.Forms.Style;
            return null;
        }

        /// <summary>
        /// A light-gray line placed in a 1-unit-high row and spanning all three columns.
        /// </summary>
        private static BoxView CreateDivider(int row)
        {
            var divider = new BoxView
            {
                Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
                BackgroundColor = Color.LightGray
            };
            Grid.SetRow(divider, row);
            Grid.SetColumn(divider, 0);
            Grid.SetColumnSpan(divider, 3);
            return divider;
        }

        /// <summary>
        /// A single-line, left-padded label that spans all three columns and binds its text to the
        /// given property path.
        /// </summary>
        private static Label CreateDetailLabel(int row, string path)
        {
            var label = new Label
            {
                Padding = new Thickness(10.0, 0.0, 0.0, 0.0),
                TextColor = TextGray,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.NoWrap
            };
            Grid.SetRow(label, row);
            Grid.SetColumnSpan(label, 3);
            label.SetBinding(Label.TextProperty, path);
            double? fontSize = DetailFontSize();
            if (fontSize.HasValue)
                label.FontSize = fontSize.Value;
            return label;
        }

        /// <summary>
        /// Picks a font size for each platform. For example, Android or iOS on a phone gives 16, on
        /// a tablet 18, and on any other idiom null. UWP gives 18 on phone and 20 otherwise, and
        /// unknown platforms give null.
        /// </summary>
        private static double? TitleFontSize()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    return ByIdiom(16, 18, null);
                case Device.macOS:
                    return 18;
                case Device.UWP:
                    return ByIdiom(18, 20, 20);
                case Device.WPF:
                    return 20;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Android and iOS use the same idiom split as titles, UWP is fixed at 12, and any other
        /// platform keeps the default size.
        /// </summary>
        private static double? DetailFontSize()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    return ByIdiom(16, 18, null);
                case Device.UWP:
                    return 12;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the device idiom to one of the three sizes; Desktop, TV, Watch and Unsupported all
        /// take 'other'.
        /// </summary>
        private static double? ByIdiom(double phone, double tablet, double? other)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                default:
                    return other;
            }
        }
        #endregion

        #endregion

        #region Button_Clicks

        /// <summary>
        /// The button sits inside the cell, so its BindingContext is that row's eCommunications
        /// item.
        /// </summary>
        private void StatusButton_Clicked(object sender, EventArgs e)
        {
            var item = (sender as Syncfusion.XForms.Buttons.SfButton).BindingContext as eCommunications;

            if (item != null)
            {
                // message_Id holds the lesson link, and a string that is not an absolute URI is
                // not opened.
                if (Uri.TryCreate(item.message_Id, UriKind.Absolute, out Uri link))
                {
                    // Opens the link through the platform's default handler, typically a browser
                    // or a meeting app.
                    Device.OpenUri(link);
                }
            }

        }
          

        /// <summary>
        /// Runs whenever the page size changes, so the safe-area row picks up the height once
        /// AppSettings provides it. When the setting is off, the row stays at 0.
        /// </summary>
        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }

        private async void StopButton_Clicked(object sender, EventArgs e)
        {
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            // Pops this page off the navigation stack with animation; the returned task is not
            // awaited.
            Navigation.PopAsync(true);
        }

        #endregion
    }
}
