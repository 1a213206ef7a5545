/*
 * Builds the home page: the constructor hides the notification, chat and comment panels whose
 * ApiConfiguration flag is 0, runs the first event load and subscribes to connectivity changes so
 * each reconnect reloads. GetEvetnts and the connectivity handler share the IsFromRefresh flag,
 * which decides whether the busy indicator is hidden after a load. A load puts the view model's
 * CompanyName into the EventName label and hands the view model to Loadform.
 * CreateAttachmentCellTemplate builds, for each list cell, a framed card with a file-name button,
 * a thin divider and a nested session list sized by the bound campusId.
 */
using System;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using TeachersApp.Model;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    /// <summary>
    /// Class HomePageNew.
    /// Implements the <see cref="Xamarin.Forms.ContentPage" />
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    public partial class HomePageNew
    {
        #region Fields

        /// <summary>
        /// The file has updated
        /// </summary>
        public static bool FileHasUpdated = false;

        /// <summary>
        /// The file has updated while running
        /// </summary>
        public static bool FileHasUpdatedWhileRunning = false;

        /// <summary>
        /// The is dock chat initialized
        /// </summary>
        public static bool IsDockChatInitialized = false;


        /// <summary>
        /// The termness
        /// </summary>
        private string[] termness;

        /// <summary>
        /// The items source
        /// </summary>
        internal EventRootObject itemsource;

        /// <summary>
        /// The is from refresh
        /// </summary>
        bool IsFromRefresh;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HomePageNew" /> class.
        /// </summary>
        public HomePageNew()
        {
            // InitializeComponent has to come first, because the checks below use the XAML-named
            // elements file_notify, g_Notify, g_Chat and g_Comment that it creates.
            InitializeComponent();
            // A flag equal to 0 hides its element; any other value leaves the element as the XAML
            // declared it.
            if (ApiConfiguration.LocalNotificationEnabled == 0)
                this.file_notify.IsVisible = false;
            if (ApiConfiguration.NotificationEnabled == 0)
                this.g_Notify.IsVisible = false;
            if (ApiConfiguration.PeerChatEnabled == 0)
                this.g_Chat.IsVisible = false;
            if (ApiConfiguration.MobileStatusEnabled == 0)
                this.g_Comment.IsVisible = false;
            // GetEvetnts contains no await, so it runs to completion here, before the connectivity
            // handler is attached and before BindingContext is set; its exceptions are caught and
            // logged inside it.
            GetEvetnts();

            // Every connectivity change, whether a connection is gained or lost, raises the
            // handler below.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            this.BindingContext = viewModel;
            // A null or empty ApiIds list creates a TestLotusAPI instance and shows a test-version
            // toast; with at least one id nothing happens here.
            if (TestLotusAPI.ApiIds == null || TestLotusAPI.ApiIds.Count == 0)
            {
                var test = new TestLotusAPI();
                DependencyService.Get<IToastMessage>().Show("This is a Test Version. Please request for a valid license");
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the ConnectivityChanged event of the Connectivity control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ConnectivityChangedEventArgs" /> instance containing the event data.</param>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // When the change leaves no connection, an alert is shown and no reload happens.
            if (!CheckNetworkConnection())
            {
                await DisplayAlert("", "No internet", "Ok");
                return;
            }
            // Marking the load as a refresh keeps GetEvetnts from hiding the busy indicator.
            IsFromRefresh = true;
            GetEvetnts();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the events shown on the home page.
        /// </summary>
        async void GetEvetnts()
        {
            // An exception from the label update or from Loadform lands in the catch below, which
            // logs it and shows the same failure toast as the offline case.
            try
            {
                //Checking the Internet access
                if (!CheckNetworkConnection())
                {
                    // Offline, the method stops after the toast, leaving the busy indicator and
                    // IsFromRefresh unchanged.
                    DependencyService.Get<IToastMessage>().Show(MessageResource.FAILED_EVENTS_GET);
                    return;
                }
                //Setting EventName in Label
                EventName.Text = homepageViewModel.CompanyName;

                // Only a non-refresh load hides the busy indicator; after a reconnect
                // IsFromRefresh is true and the indicator is left as it is.
                if (!IsFromRefresh)
                    this.BusyIndicator.IsVisible = false;
                // Loadform receives the same view model whose CompanyName was just shown.
                Loadform(homepageViewModel);
            }

            catch (Exception exception)
            {
                Json.LogWrite("Event_Click Error: " + exception.Message);
                DependencyService.Get<IToastMessage>().Show(MessageResource.FAILED_EVENTS_GET);
                // The catch path applies the same busy-indicator rule, then clears IsFromRefresh
                // so a later call counts as a non-refresh load.
                if (!IsFromRefresh)
                    this.BusyIndicator.IsVisible = false;
                IsFromRefresh = false;
            }
        }

        /// <summary>
        /// Creates the cell template that shows an attachment button, a divider and the attachment's session list.
        /// </summary>
        /// <returns>The data template of the cell.</returns>
        private DataTemplate CreateAttachmentCellTemplate()
        {
            // The factory lambda runs once for each cell the list creates, so every cell gets its
            // own button, divider, session list and frame.
            return new DataTemplate(() =>
            {
                var statusButton = new SfButton();
                statusButton.StyleId = "StatusButton";
                statusButton.Margin = new Thickness(0);
                // The style is looked up in the page's resources first and then in the
                // application's; if neither has the key, buttonStyle stays null and the button
                // gets no style.
                object buttonStyle;
                if (!Resources.TryGetValue("SfGradientButtonStyleDashBoard", out buttonStyle))
                    Application.Current.Resources.TryGetValue("SfGradientButtonStyleDashBoard", out buttonStyle);
                statusButton.Style = buttonStyle as Style;
                statusButton.SetValue(SfButton.CornerRadiusProperty, new Thickness(1));
                statusButton.HorizontalTextAlignment = TextAlignment.Center;
                statusButton.VerticalTextAlignment = TextAlignment.Center;
                // The button text comes from the fileName property of the cell's bound item.
                statusButton.SetBinding(SfButton.TextProperty, "fileName");
                statusButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                // A two-stop gradient from offset 0 to offset 1 is painted behind the button.
                var gradient = new SfLinearGradientBrush();
                gradient.GradientStops.Add(new SfGradientStop { Offset = 0, Color = Color.FromHex("#F54E5E") });
                gradient.GradientStops.Add(new SfGradientStop { Offset = 1, Color = Color.FromHex("#E83F94") });
                statusButton.BackgroundGradient = gradient;

                var buttonGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                };
                Grid.SetRow(buttonGrid, 0);
                Grid.SetColumn(buttonGrid, 0);
                // Spanning all three columns lets the button use the full card width, not just the
                // middle column.
                Grid.SetColumnSpan(buttonGrid, 3);
                buttonGrid.Children.Add(statusButton);

                var separator = new BoxView
                {
                    Margin = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.LightGray,
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 3);

                var sessions = new SfListView
                {
                    StyleId = "Sessions",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    IsScrollBarVisible = false,
                    Margin = new Thickness(0, 0, 0, 0),
                    SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                };
                Grid.SetRow(sessions, 2);
                Grid.SetColumn(sessions, 0);
                Grid.SetColumnSpan(sessions, 3);
                // Both the list's HeightRequest and the height of row 2 bind to campusId, so that
                // value alone sizes the session area of each card.
                sessions.SetBinding(VisualElement.HeightRequestProperty, "campusId");
                // The nested list shows the bound item's Attachments collection.
                sessions.SetBinding(SfListView.ItemsSourceProperty, "Attachments");
                sessions.ItemTemplate = CreateSessionItemTemplate();
                // SpanCount 1 lays the sessions out one per row, and the Multiple selection mode
                // set above lets several be selected at once.
                sessions.LayoutManager = new GridLayout { SpanCount = 1 };

                // The columns are 0, star and 100 wide; on a 400-unit-wide grid, ignoring padding
                // and margins, they come to 0, 300 and 100.
                var contentGrid = new Grid { RowSpacing = 0 };
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Row 1 is one unit high and holds the separator, so the BoxView renders as a thin
                // line.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                var sessionRow = new RowDefinition();
                sessionRow.SetBinding(RowDefinition.HeightProperty, "campusId");
                contentGrid.RowDefinitions.Add(sessionRow);
                contentGrid.Children.Add(buttonGrid);
                contentGrid.Children.Add(separator);
                contentGrid.Children.Add(sessions);

                var grid = new Grid { StyleId = "grid", RowSpacing = 0 };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.Children.Add(contentGrid);

                var frameGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                };
                frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                frameGrid.Children.Add(grid);

                var frame = new Frame
                {
                    StyleId = "frame",
                    CornerRadius = 2,
                    Padding = new Thickness(1),
                    Margin = new Thickness(1),
                    BorderColor = Color.FromHex("#F54E5E"),
                    HasShadow = Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS,
                    Content = frameGrid,
                };

                var cellGrid = new Grid
                {
                    Padding = new Thickness(2),
                    Margin = new Thickness(1),
                    BackgroundColor = Color.FromHex("#F0F0F0"),
                };
                Grid.SetRow(cellGrid, 0);
                cellGrid.Children.Add(frame);

                // From the outside in, a cell is cellGrid with its light gray padding, the
                // bordered frame, the white frameGrid, grid, and then contentGrid with its three
                // rows.
                return new ViewCell { View = cellGrid };
            });
        }
        #endregion
    }
}
