/*
 * Builds a timetable page entirely in code rather than from XAML markup. InitializeComponent
 * merges the style dictionaries and assigns them to Resources before any FindStaticResource call,
 * because lookups search the page's dictionary first and then the application's. It then builds a
 * root grid with a gradient header, a back-button title bar and a rounded border holding a two-tab
 * view, where each tab wraps a grouped list view. The constructor records the page in a static
 * field.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using System.Runtime.CompilerServices;
using TeachersApp.Controls;
using Syncfusion.XForms.Graphics;
using Syncfusion.XForms.Border;
using Syncfusion.ListView.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using TeachersApp.Behaviors.Student;
using TeachersApp.Behaviors.Chat;
using TeachersApp.Converters;
using Syncfusion.XForms.TabView;
using System.Reflection;
using TeachersApp.Utility;
using Plugin.Connectivity.Abstractions;
using Plugin.Connectivity;
using System.Web;
using Newtonsoft.Json.Linq;
using Syncfusion.XForms.Inputs;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentTimeTablePage : ContentPage
    {
        #region Fields
        /// <summary>
        /// Reassigned by every constructor call, so it refers to the most recently created page.
        /// </summary>
        static StudentTimeTablePage instance = null;
        /// <summary>
        /// First row of the root grid, created with zero height; the header gradient spans it and
        /// the next two rows.
        /// </summary>
        RowDefinition iOSSafeArea;
        Grid ActionBarContent;
        Label TitleLabel;
        SfBorder HostViewContainer;
        SfTabView tabView;
        SfListView PendingListView;
        SfListView CompletedListView;
        #endregion

        #region CONSTRUCTORS
        public StudentTimeTablePage()
        {
            InitializeComponent();
            instance = this;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Root rows are 0 (zero), 50, 10 and star. The gradient covers rows 0–2, and
        /// HostViewContainer covers rows 2–3. So the container's rounded top corners sit over the
        /// 10-unit strip of gradient, which shows behind them.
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
            internalViewStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) });
            resources.Add("InternalViewStyle", internalViewStyle);

            var borderStyle = new Style(typeof(ContentView));
            borderStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = borderColor });
            borderStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(1, 0, 0, 1) });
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
        /// Templates are built from delegates, so each row's view is created on demand. Multiple
        /// selection, sticky header and footer, and dynamic row height are shared by both tabs.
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
        /// A missing font key yields null from FindStaticResource, and casting null to string does
        /// not throw.
        /// </summary>
        SfTabItem CreateTimeTableTab(string title, SfListView listView)
        {
            var tabItem = new SfTabItem { Title = title };
            ApplyDynamicResource(tabItem, SfTabItem.SelectionColorProperty, "PrimaryColor");
            tabItem.TitleFontFamily = (string)FindStaticResource("Montserrat-SemiBold");
            tabItem.TitleFontSize = 14;
            ApplyDynamicResource(tabItem, SfTabItem.TitleFontColorProperty, "Gray-700");

            var scrollView = new ScrollView { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(scrollView, 0);
            scrollView.Content = listView;
            tabItem.Content = scrollView;
            return tabItem;
        }

        /// <summary>
        /// Returns null when neither dictionary has the key, so callers that cast the result to
        /// Style get a null style.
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
        /// Same effect as a DynamicResource markup binding: the property follows later changes to
        /// the resource under this key.
        /// </summary>
        static void ApplyDynamicResource(BindableObject target, BindableProperty property, string key)
        {
            ((Xamarin.Forms.Internals.IDynamicResourceHandler)target).SetDynamicResource(property, key);
        }

        public void ContentPage_SizeChanged(object sender, EventArgs e)
        {
        }

        public void BackButtonPressed(object sender, EventArgs e)
		{
			// Removes this page from the navigation stack directly instead of popping it.
			Navigation.RemovePage(this);
        }

        #endregion

        #region EVENT Handlers
        void tabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
            // Index 0 is the Today tab and 1 is the Week tab, in the order they were added.
            switch (e.Index)
            {
                case 0:
                    break;
                case 1:
                    break;
            }
        }
        #endregion
    }
}
