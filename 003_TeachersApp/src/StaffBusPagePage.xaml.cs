/*
 * Shows staff the bus positions on a map: it loads the bus list into a picker, fetches a GPS log
 * for the chosen bus id, and draws one pin and one route coordinate per logged position. The
 * constructor starts the bus fetch, and that fetch then does a first log load with whatever gpsId
 * holds at that time. It also starts a background loop that re-fetches the log every 45 seconds
 * and redraws the pins on the main thread. Choosing a bus sets gpsId, which both kinds of load
 * read. Leaving through either back path cancels the static token source and ends the loop.
 */
using Syncfusion.SfNavigationDrawer.XForms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffBusPagePage : ContentPage
    {
        Map map;
        /// <summary>
        /// The map that is actually added to the layout; its Pins and RouteCoordinates are rebuilt
        /// on every load.
        /// </summary>
        private readonly CustomMap customMap;
        Picker BusPicker;
        /// <summary>
        /// Filled from the server response in getGPS_Buses and used as the picker's item source.
        /// </summary>
        public List<GPS_Bus> BusList;

        /// <summary>
        /// Cancels the polling loop before popping the page, so no redraws run after the page
        /// leaves.
        /// </summary>
        public Action CustomBackButtonAction { get; set; }

        public static readonly BindableProperty EnableBackButtonOverrideProperty =
        BindableProperty.Create(
            propertyName: "EnableBackButtonOverride",
            returnType: typeof(bool),
            declaringType: typeof(StudentBusPage),
            defaultValue: default(bool));

        public bool EnableBackButtonOverride
        {
            get { return (bool)GetValue(EnableBackButtonOverrideProperty); }
            set { SetValue(EnableBackButtonOverrideProperty, value); }
        }

        /// <summary>
        /// Static, so it is shared by every instance of this page; each call to timer replaces it,
        /// and getToken returns the one created most recently.
        /// </summary>
        static System.Threading.CancellationTokenSource CancellationToken { get; set; }
        public System.Threading.CancellationTokenSource getToken()
        {
            return CancellationToken;
        }
        

        /// <summary>
        /// gpsId stays empty until a bus is picked; vehicleNo is never set here, so it only serves
        /// as the empty default driver name.
        /// </summary>
        string Previous_GPSLog = "";
        string GPSLog = "";
        string vehicleNo = "";
        string gpsId = "";

        public StaffBusPagePage()
        {
            InitializeComponent();

            TitleLabel.Text = "Bus Location";

            // The "Buses" toolbar item calls SelectAll, which pushes the vehicles page.
            ToolbarItems.Add(new ToolbarItem("Buses", null, SelectAll, ToolbarItemOrder.Primary, 0));

            CustomBackButtonAction = async () =>
            {
                getToken().Cancel();

                await Navigation.PopAsync(true);
            };

            customMap = new CustomMap
            {
                IsShowingUser = true,
                MapType = MapType.Street,
                WidthRequest = 960,
                HeightRequest = 100,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            map = new Map { IsShowingUser = true, HeightRequest = 100, WidthRequest = 960, VerticalOptions = LayoutOptions.FillAndExpand };
            BusPicker = new Picker { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.StartAndExpand, Title = "Select Bus" };
            BusPicker.SelectedIndexChanged += BusPicker_SelectedIndexChanged;
            MapLayout.Children.Add(BusPicker);
            MapLayout.Children.Add(customMap);

            // getGPS_Buses is async void, so the constructor does not wait for it; the polling
            // loop starts at once on a thread-pool thread.
            getGPS_Buses();
            Task.Run(() => timer());
        }
        private void SelectAll()
        {
           Navigation.PushAsync(new StaffVehiclesPage());
        }

        private void BusPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and then nothing is reloaded.
            if (BusPicker.SelectedItem != null)
            {
                var Item = BusPicker.SelectedItem as GPS_Bus;
                if (Item != null)
                {
                    // Stored as a string; later timer ticks also use this id, so the loop follows
                    // the bus chosen most recently.
                    gpsId = Item.BusId.ToString();
                    getGPS_Device_Log();
                }
            }
        }

        async void getGPS_Buses()
        {
            // Records are separated by backticks and fields by tildes; quote characters become
            // spaces before trimming. For example "12~Route A`13~Route B" yields buses 12 and 13.
            var details = await App.TodoManager.GetBuses_StaffAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, "");
            details = details.Replace('\"', ' ').Trim();
            String[] businfo = details.Split('`');

            BusList = new List<GPS_Bus>();
            foreach (String bus in businfo)
            {
                if (bus.ToString() != "")
                {
                    String[] Bustt = bus.Split('~');
                    int v = 0;
                    // Records whose first field is not an integer are skipped, for example an
                    // empty piece left by a trailing backtick.
                    if (int.TryParse(Bustt[0], out v))
                    {
                        BusList.Add(new GPS_Bus { BusId = Convert.ToInt32(Bustt[0]), BusName = Bustt[1] });
                    }
                }
            }
            // The picker shows each bus by its BusName property.
            BusPicker.ItemDisplayBinding = new Binding("BusName");
            BusPicker.ItemsSource = BusList;

            // First log load; gpsId is still empty here unless a bus was picked before the fetch
            // completed.
            getGPS_Device_Log();
        }


        /// <summary>
        /// Log entries are separated by '~' and their fields by ','. The fields are latitude,
        /// longitude and then an optional bus name, driver, date and speed. For example
        /// "12.9,77.6,B1,D" gives a pin at (12.9, 77.6) labelled "B1", newline, "D", with an
        /// address that is only a newline.
        /// </summary>
        async void getGPS_Device_Log()
        {
            GPSLog = await App.TodoManager.GetStaffGPSDeviceLogAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, gpsId);
            GPSLog = GPSLog.Replace('\"', ' ').Trim();
            // Pins and route positions are cleared on each load.
            customMap.Pins.Clear();
            // Unlike the timer path, clearing happens even when the new log is empty, which leaves
            // the map bare.
            customMap.RouteCoordinates.Clear();
            String[] Log = GPSLog.Split('~');
            foreach (String lat_long in Log)
            {
                String[] lat_lng = lat_long.Split(',');
                // Pieces with fewer than two fields are skipped, such as the empty string after a
                // trailing '~'.
                if (lat_lng.Length >= 2)
                {
                    // Coordinates are parsed with the invariant culture, so '.' is the decimal
                    // separator whatever the device locale is.
                    customMap.RouteCoordinates.Add(new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)));
                    string busname = "";
                    if (lat_lng.Length >= 3)
                    {
                        busname = lat_lng[2];
                    }
                    string drivername = vehicleNo;
                    if (lat_lng.Length >= 4)
                    {
                        drivername = lat_lng[3];
                    }

                    string LogDate = "";
                    if (lat_lng.Length >= 5)
                    {
                        LogDate = lat_lng[4];
                    }
                    string Logspeed = "";
                    if (lat_lng.Length >= 6)
                    {
                        Logspeed = lat_lng[5];
                    }

                    // The map is re-centred for each point with a one-mile radius, so the final
                    // view centres on the last position in the log.
                    customMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)), Distance.FromMiles(1.0)));
                    var pin = new Pin
                    {
                        Type = PinType.Place,
                        Position = new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)),
                        Label = busname + Environment.NewLine + drivername,
                        Address = (LogDate.ToUpper() + Environment.NewLine + Logspeed)
                    };

                    customMap.Pins.Add(pin);
                    Previous_GPSLog = GPSLog;
                }
            }

        }

        /// <summary>
        /// Only fetches and normalises the log; the timer loop does the drawing.
        /// </summary>
        async Task getGPS_Device_Log_Timer()
        {
            GPSLog = await App.TodoManager.GetStaffGPSDeviceLogAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, gpsId);
            GPSLog = GPSLog.Replace('\"', ' ').Trim();
        }
        private async Task timer()
        {
            // A fresh source is created each time the loop starts, and this replaces the static
            // one.
            CancellationToken = new System.Threading.CancellationTokenSource();

            while (!CancellationToken.IsCancellationRequested)
            {
                try
                {
                    CancellationToken.Token.ThrowIfCancellationRequested();
                    // Waits 45 seconds and can be cancelled. If cancellation comes during the
                    // wait, the continuation still runs, sees the request and does nothing, and
                    // then the while condition ends the loop.
                    await Task.Delay(45000, CancellationToken.Token).ContinueWith((arg) => {
                        if (!CancellationToken.Token.IsCancellationRequested)
                        {
                            CancellationToken.Token.ThrowIfCancellationRequested();
                            // Map changes are queued on the UI thread. BeginInvokeOnMainThread
                            // returns right away, so the next 45-second wait starts without
                            // waiting for this fetch.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // The latest log is fetched before the pins are redrawn.
                                await getGPS_Device_Log_Timer();
                                // An empty response keeps the pins already drawn rather than
                                // clearing them.
                                if (GPSLog != "")
                                {
                                    customMap.Pins.Clear();
                                    customMap.RouteCoordinates.Clear();
                                    String[] Log = GPSLog.Split('~');
                                    foreach (String lat_long in Log)
                                    {
                                        String[] lat_lng = lat_long.Split(',');
                                        if (lat_lng.Length >= 2)
                                        {
                                            customMap.RouteCoordinates.Add(new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)));
                                            string busname = "";
                                            if (lat_lng.Length >= 3)
                                            {
                                                busname = lat_lng[2];
                                            }
                                            string drivername = vehicleNo;
                                            if (lat_lng.Length >= 4)
                                            {
                                                drivername = lat_lng[3];
                                            }
                                            string LogDate = "";
                                            if (lat_lng.Length >= 5)
                                            {
                                                LogDate = lat_lng[4];
                                            }
                                            string Logspeed = "";
                                            if (lat_lng.Length >= 6)
                                            {
                                                 Logspeed = lat_lng[5];
                                            }
                                           
                                            // As in the first load, the last point in the log
                                            // decides where the map ends up centred.
                                            customMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)), Distance.FromMiles(1.0)));
                                            var pin = new Pin
                                            {
                                                Type = PinType.Place,
                                                Position = new Position(Convert.ToDouble(lat_lng[0], CultureInfo.InvariantCulture), Convert.ToDouble(lat_lng[1], CultureInfo.InvariantCulture)),
                                                Label = busname + Environment.NewLine + drivername,
                                                Address = (LogDate.ToUpper() + Environment.NewLine + Logspeed)
                                            };

                                            customMap.Pins.Add(pin);
                                            Previous_GPSLog = GPSLog;
                                        }
                                    }
                                }

                                arg.Wait(45000);
                            });
                        }

                    });
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Same shutdown order as CustomBackButtonAction: cancel polling first, then pop.
        /// </summary>
        void BackButtonPressed(object sender, EventArgs e)
        {
            //this is the event called when the back button in the form is tapped
            getToken().Cancel();
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// When safe-area handling is enabled, the spacer element's height is set to the stored
        /// safe-area height each time the page size changes.
        /// </summary>
        void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
            {
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
            }
        }
    }
}
