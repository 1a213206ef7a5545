/*
 * Shows a student's bus on a map that refreshes from a GPS device log. The constructor adds a
 * status label and a map to the layout, loads the log once, and then starts a background loop.
 * Every 45 seconds the loop fetches the log again and, on the main thread, redraws the pin, moves
 * the map and rewrites the label whenever the text has changed. The log is a comma-separated line
 * of latitude, longitude, child name, vehicle number, status and phone number. Going back cancels
 * the loop through a shared CancellationTokenSource and then pops the page.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace TeachersApp
{
    public partial class StudentBusPage : ContentPage
    {
        #region Properties

        Map map;
        /// <summary>
        /// Bindable flag that defaults to false and binds two-way, read and written through
        /// EnableBackButtonOverride.
        /// </summary>
        public static readonly BindableProperty EnableBackButtonOverrideProperty =
            BindableProperty.Create("EnableBackButtonOverride", typeof(bool), typeof(StudentBusPage), false, BindingMode.TwoWay);
        /// <summary>
        /// Last log text that was drawn; both update paths skip redrawing when a fetched log equals
        /// it.
        /// </summary>
        private string Previous_GPSLog = "";
        private string GPSLog = "";
        /// <summary>
        /// Fallback vehicle number used when the log has fewer than four fields.
        /// </summary>
        private string vehicleNo = "";

        /// <summary>
        /// Static, so every instance of this page shares one source, and each start of timer()
        /// replaces it with a new one.
        /// </summary>
        private static CancellationTokenSource CancellationToken
        {
            get; set;
        }

        public CancellationTokenSource getToken()
        {
            return CancellationToken;
        }

        /// <summary>
        /// Cancels the polling loop before popping the page so no more updates run against it.
        /// </summary>
        public Action CustomBackButtonAction { get; set; }

        public bool EnableBackButtonOverride
        {
            get { return (bool)GetValue(EnableBackButtonOverrideProperty); }
            set { SetValue(EnableBackButtonOverrideProperty, value); }
        }

        Label InfoLabel;

        CustomMap customMap;

        #endregion Properties

        #region Constructor

        public StudentBusPage()
        {
            InitializeComponent();
            TitleLabel.Text = "Bus Location";
            menuListview.NavigationDrawer = this.navigationDrawer;

            // getToken() is only assigned once timer() starts on the thread pool, so it can be
            // null for a short time after construction.
            CustomBackButtonAction = async () =>
            {
                getToken().Cancel();
                await Navigation.PopAsync(true);
            };

            InfoLabel = new Label { Text = "" };
            InfoLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            InfoLabel.VerticalOptions = LayoutOptions.Start;
            InfoLabel.FontAttributes = FontAttributes.Bold;
            InfoLabel.FontSize = 14;

            // The map is shown under InfoLabel and takes the remaining height through
            // FillAndExpand.
            customMap = new CustomMap
            {
                IsShowingUser = true,
                MapType = MapType.Street,
                WidthRequest = 960,
                HeightRequest = 100,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            map = new Map
            {
                IsShowingUser = true,
                HeightRequest = 100,
                WidthRequest = 960,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            MapLayout.Children.Add(InfoLabel);
            MapLayout.Children.Add(customMap);


            // This is async void and is not awaited, so the constructor finishes before the first
            // log arrives, and the timer starts at the same time.
            getGPS_Device_Log();

            // Runs the polling loop on a thread-pool thread so its waits do not block construction
            // or the UI.
            Task.Run(() => { timer(); });
        }

        /// <summary>
        /// Fetches the log once and draws it, the same way the timer's refresh does, except that it
        /// adds the new pin without clearing the existing ones and the pin label leaves out the
        /// student name.
        /// </summary>
        private async void getGPS_Device_Log()
        {
            GPSLog = await App.TodoManager.GetGPSDeviceLogAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, Constants.GPS_Device_Id);
            // Double quotes are replaced with spaces and the ends trimmed, so a quoted reply such
            // as "12.5,77.25,Child,Bus7,online" becomes 12.5,77.25,Child,Bus7,online before the
            // comma split.
            GPSLog = GPSLog.Replace('"', ' ').Trim();

            if (GPSLog != "")
            {
                if (Previous_GPSLog == GPSLog)
                {
                    //no changes
                }
                else
                {
                    string[] words = GPSLog.Split(',');
                    // At least latitude and longitude are needed; a log with a single field is
                    // ignored and Previous_GPSLog stays unchanged, so it is tried again next time.
                    if (words.Length >= 2)
                    {
                        customMap.RouteCoordinates.Add(new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture)));

                        string ChildName = "";
                        // Optional fields are read by position. In the five-field example,
                        // ChildName is Child, VehicleNo is Bus7, Excessive is online and phoneNo
                        // stays empty.
                        if (words.Length >= 3)
                        {
                            ChildName = words[2];
                        }
                        string VehicleNo = vehicleNo;
                        if (words.Length >= 4)
                        {
                            VehicleNo = words[3];
                        }
                        string Excessive = "";
                        if (words.Length >= 5)
                        {
                            Excessive = words[4];
                        }
                        string phoneNo = "";
                        if (words.Length >= 6)
                        {
                            phoneNo = words[5];
                        }


                        // Centres the map on the reported point with a one-mile radius.
                        customMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture)), Distance.FromMiles(1.0)));

                        //refresh location
                        Position position = new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture));
                        Pin pin = new Pin
                        {
                            Type = PinType.Place,
                            Position = position,
                            Label = ChildName + System.Environment.NewLine + VehicleNo,
                            Address = phoneNo
                        };
                        customMap.Pins.Add(pin);

                        // A non-empty status other than online hides the map, online shows it, and
                        // an empty status leaves its visibility as it was.
                        if (Excessive != "")
                        {
                            if (Excessive != "online")
                            {
                                customMap.IsVisible = false;
                            }
                            else
                            {
                                customMap.IsVisible = true;
                            }
                        }

                        // The Contact line is added only when a phone field exists. The example
                        // gives Status: ONLINE followed by Child, Bus7.
                        if (phoneNo == "")
                        {
                            InfoLabel.Text = "Status: " + Excessive.ToUpper() + System.Environment.NewLine + ChildName + ", " + VehicleNo ;
                        }
                        else
                        {
                            InfoLabel.Text = "Status: " + Excessive.ToUpper() + System.Environment.NewLine + ChildName + ", " + VehicleNo + System.Environment.NewLine + "Contact: " + phoneNo;
                        }

                        // Recorded only after a successful draw, so an unchanged log later skips
                        // all of this work.
                        Previous_GPSLog = GPSLog;
                    }
                }
            }
        }
        #endregion Constructor

        #region Timer
        /// <summary>
        /// Only refreshes GPSLog with the same quote cleanup. The caller does the parsing and
        /// drawing.
        /// </summary>
        private async Task getGPS_Device_Log_Timer()
        {
            GPSLog = await App.TodoManager.GetGPSDeviceLogAsync(Constants.UserInfo.SchoolId, Constants.UserInfo.StudentId, Constants.UserInfo.CampusId, Constants.GPS_Device_Id);
            GPSLog = GPSLog.Replace('"', ' ').Trim();
        }
        /// <summary>
        /// Loops until the shared source is cancelled. Each pass waits 45 seconds and then, if
        /// still not cancelled, schedules a fetch and redraw on the main thread. The loop does not
        /// wait for that main-thread work before starting the next delay.
        /// </summary>
        private async Task timer()
        {
            // Assigned here, on the thread-pool thread, which is why BackButtonPressed checks for
            // null.
            CancellationToken = new CancellationTokenSource();

            while (!CancellationToken.IsCancellationRequested)
            {
                try
                {
                    CancellationToken.Token.ThrowIfCancellationRequested();

                    // ContinueWith runs whether the delay finished or was cancelled, so the
                    // continuation checks the token itself, and a cancelled delay skips the
                    // redraw.
                    await Task.Delay(45000, CancellationToken.Token).ContinueWith(arg =>
                    {
                        if (!CancellationToken.Token.IsCancellationRequested)
                        {
                            CancellationToken.Token.ThrowIfCancellationRequested();

                            // Map pins, map region and label text are changed here, so the work is
                            // marshalled to the UI thread.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await getGPS_Device_Log_Timer();
                                if (GPSLog != "" && Previous_GPSLog != GPSLog)
                                {
                                    string[] words = GPSLog.Split(',');
                                    if (words.Length >= 2)
                                    {
                                        // Clears the old pin so that only the latest position is
                                        // marked, while RouteCoordinates keeps growing with each
                                        // new point.
                                        customMap.Pins.Clear();
                                        customMap.RouteCoordinates.Add(new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture)));

                                        string ChildName = "";
                                        if (words.Length >= 3)
                                        {
                                            ChildName = words[2];
                                        }
                                        string VehicleNo = vehicleNo;
                                        if (words.Length >= 4)
                                        {
                                            VehicleNo = words[3];
                                        }
                                        string Excessive = "";
                                        if (words.Length >= 5)
                                        {
                                            Excessive = words[4];
                                        }
                                        string phoneNo = "";
                                        if (words.Length >= 6)
                                        {
                                            phoneNo = words[5];
                                        }

                                        customMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture)), Distance.FromMiles(1.0)));

                                        //refresh location
                                        Position position = new Position(Convert.ToDouble(words[0], CultureInfo.InvariantCulture), Convert.ToDouble(words[1], CultureInfo.InvariantCulture)); // Latitude, Longitude
                                        Pin pin = new Pin
                                        {
                                            Type = PinType.Place,
                                            Position = position,
                                            Label = Constants.UserInfo.StudentName + System.Environment.NewLine + ChildName + System.Environment.NewLine + VehicleNo,
                                            Address = phoneNo
                                        };
                                        customMap.Pins.Add(pin);

                                        if (Excessive != "")
                                        {
                                            if (Excessive != "online")
                                            {
                                                customMap.IsVisible = false;
                                            }
                                            else
                                            {
                                                customMap.IsVisible = true;
                                            }
                                        }

                                        if (phoneNo == "")
                                        {
                                            InfoLabel.Text = "Status: " + Excessive.ToUpper() + System.Environment.NewLine + ChildName + ", " + VehicleNo;
                                        }
                                        else
                                        {
                                            InfoLabel.Text = "Status: " + Excessive.ToUpper() + System.Environment.NewLine + ChildName + ", " + VehicleNo + System.Environment.NewLine + "Contact: " + phoneNo;
                                        }

                                        Previous_GPSLog = GPSLog;
                                    }
                                }
                                arg.Wait(45000);
                            });
                        }
                        ;
                    });
                }
                catch (Exception e)
                {

                }

            }
        }
        #endregion Timer
        void BackButtonPressed(object sender, EventArgs e)
        {
            // The null-conditional call handles a press that comes before timer() has created the
            // source. PopAsync is not awaited.
            getToken()?.Cancel();
            Navigation.PopAsync(true);
        }

        /// <summary>
        /// When safe-area handling is on, iOSSafeArea is sized to the configured inset each time
        /// the page size changes.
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
