/*
 * Loads one student's attendance from the service, fills the summary labels and the pie chart, and
 * builds a list of absence days, letting the user switch between a summary view and an
 * absence-detail view. Records whose Month is "Attendance" supply the totals. Every other record
 * contributes its absence entries. Those entries are relabelled for display, while raw copies go
 * into the static Constants.AbsentList. The size handlers move the chart legend according to
 * orientation and set the height of a safe-area spacer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeachersApp.Models;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Newtonsoft.Json;
namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class StudentAttendancePage : ContentPage
    {
        /// <summary>
        /// Rebuilt on each load, with one "Total" entry for each totals record.
        /// </summary>
        List<Attendance> ReturnList;
        public StudentAttendancePage()
        {
            InitializeComponent();

            TitleLabel.Text = "Attendance";
            // Async void call: the constructor returns before the data arrives, and the labels,
            // chart and list are filled in later on completion.
            GetAttendanceList();
        }
        private async void GetAttendanceList()
        {
            // When offline, only the alert is shown and the chart and absence list stay empty.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
            }
            else
            {
                UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
                try
                {
                // The ids come from the static Constants.UserInfo, so it must be filled before
                // this page is built.
                List<AttendanceBO> LoginList_ = await App.TodoManager.GetAttendanceListAsync(Constants.UserInfo.StudentId, Constants.UserInfo.SchoolId, Constants.UserInfo.SessionId, Constants.UserInfo.CampusId, Constants.UserInfo.ClassId, Constants.UserInfo.LFourId);

                ReturnList = new List<Attendance>();
                StudentAttendance st = new StudentAttendance();
                st.AbsentsList = new List<AbsentsBO>();
                // This static list is replaced on every load, so it holds only the latest
                // student's raw period codes.
                Constants.AbsentList = new List<AbsentsBO>();
                // These stay 0 if no totals record arrives or its fields are empty strings.
                double workingdays =0;
                double pv = 0;
                double pp = 0;
                double dayper = 0;
                foreach (AttendanceBO AttList in LoginList_)
                {
                    if (AttList.Month == "Attendance")
                    {
                        TWDVLabel.Text = AttList.WorkingDays;
                        PDVLabel.Text = AttList.PresentDays;
                        ADVLabel.Text = AttList.AbsentDays;

                        // An empty string skips conversion and keeps 0. Non-numeric text throws a
                        // FormatException, which the catch below turns into the error alert.
                        if (AttList.WorkingDays != "")
                        {
                            workingdays = Convert.ToDouble(AttList.WorkingDays);
                        }
                        if (AttList.PresentDays != "")
                        {
                            pp = Convert.ToDouble(AttList.PresentDays);
                        }
                        if (AttList.AbsentDays != "")
                        {
                            pv = Convert.ToDouble(AttList.AbsentDays);
                        }
                        // Example: 171 present of 180 working days gives 95 %. With 0 working days
                        // the division yields NaN or Infinity, and that text is shown.
                        dayper = pp / workingdays * 100;
                        APVLabel.Text = Math.Round(dayper).ToString() + " %";

                        // If several totals records arrive, the labels keep the last one's values.
                        ReturnList.Add(new Attendance
                        {
                            Student = new StudentAttendance()
                            {
                                Month = "Total",
                                WorkingDays = AttList.WorkingDays,
                                AbsentDays = AttList.AbsentDays,
                                HoliDays = AttList.HoliDays,
                                PresentDays = AttList.PresentDays,
                                AbsentsList = AttList.AbsentsList
                            }
                        });
                    }
                    else
                    {
                        // Per1 and Per2 appear to hold the two periods' codes. The later checks
                        // override the earlier ones. For example, Per1 "P" with Per2 "A" gives
                        // "PM", and both "P" gives "AM". Per1 "A" with Per2 "" matches no check
                        // and stays empty.
                        foreach (AbsentsBO AbsentList in AttList.AbsentsList)
                        {
                            string holidayname="";
                            if (AbsentList.Per1 == "P")
                            {
                                holidayname = "PM";
                            }

                            if (AbsentList.Per2 == "P")
                            {
                                holidayname = "AM";
                            }

                            if (AbsentList.Per1 == "A" & AbsentList.Per2 == "A")
                            {
                                holidayname = "AM & PM";
                            }
                            if (AbsentList.Per1 == "" & AbsentList.Per2 == "")
                            {
                                holidayname = "AM & PM";
                            }
                            // The display copy puts the label in both Per1 and Per2, but the row
                            // template binds only Per1.
                            st.AbsentsList.Add(new AbsentsBO { tDate = AbsentList.tDate, Per1 = holidayname, Per2 = holidayname });
                            Constants.AbsentList.Add(new AbsentsBO { tDate = AbsentList.tDate, Per1 = AbsentList.Per1, Per2 = AbsentList.Per2 });
                        }
                    }
                }
                // Working days form a slice alongside present and absent days, so the slices show
                // counts rather than parts of one whole.
                var datum = new ObservableCollection<ChartDataModel>()
                    {
                        new ChartDataModel("Working Days", workingdays),
                        new ChartDataModel("Present Days", pp),
                        new ChartDataModel("Absent Days", pv)

                    };
                pieSeries.ItemsSource = datum;
                // The template is set before the items source, so the rows generated from the
                // source use it.
                BindableLayout.SetItemTemplate(absentList, LoadDataTemplate());
                BindableLayout.SetItemsSource(absentList, st.AbsentsList);
                UserDialogs.Instance.HideLoading();
                }
                catch (Exception)
                {
                    // The loading mask is hidden before the alert so it does not cover it.
                    UserDialogs.Instance.HideLoading();
                    await DisplayAlert("Error", "Unable to load attendance", "OK");
                }
            }
        }
        /// <summary>
        /// Shows the absence grid in place of the summary; SummaryButton_Clicked reverses each of
        /// these settings exactly.
        /// </summary>
        private void DetailsButton_Clicked(object sender, EventArgs e)
        {
            TitleLabel.Text = "Absent Details";
            AttendanceGrid.IsVisible = false;
            grid.IsVisible = true;
            DetailsButton.IsVisible = false;
            SummaryButton.IsVisible = true;
        }
        private void SummaryButton_Clicked(object sender, EventArgs e)
        {
            TitleLabel.Text = "Attendance";
            AttendanceGrid.IsVisible = true;
            grid.IsVisible = false;
            DetailsButton.IsVisible = true;
            SummaryButton.IsVisible = false;
        }
        private void BackButtonPressed(object sender, EventArgs e)
        {
            // The pop is not awaited, so the handler returns while the animation runs.
            Navigation.PopAsync(true);
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout passes can report zero or negative sizes early on, so only real sizes on
            // phones change the legend.
            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
            {
                if (height > 0 && width > 0)
                {
                    // Portrait docks a scrolling legend at the bottom, and landscape docks a
                    // wrapping legend on the right.
                    if (height > width)
                    {
                        Chart.Legend.OverflowMode = Syncfusion.SfChart.XForms.ChartLegendOverflowMode.Scroll;
                        Chart.Legend.DockPosition = Syncfusion.SfChart.XForms.LegendPlacement.Bottom;
                    }
                    else
                    {
                        Chart.Legend.DockPosition = Syncfusion.SfChart.XForms.LegendPlacement.Right;
                        Chart.Legend.OverflowMode = Syncfusion.SfChart.XForms.ChartLegendOverflowMode.Wrap;
                    }
                }
            }
        }
        void ContentPage_SizeChanged(System.Object sender, System.EventArgs e)
        {
            // When the setting is off, the spacer keeps whatever height the XAML gave it.
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }
        /// <summary>
        /// Each row is a two-row grid. The top row holds a three-column section with the date in
        /// the star column and the period label in the right column; the left auto column is left
        /// empty. The bottom row holds a separator spanning two columns. Styles are looked up by
        /// key in the page's Resources when each row is created, so a missing key throws at that
        /// point.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var section = new Grid
                {
                    Padding   = new Thickness(10),
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition {Width = GridLength.Auto },
                        new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition {Width = GridLength.Auto }
                    },
                    ColumnSpacing = 16
                };
                grid.Children.Add(section, 0, 2, 0, 1);

                var Ldate = new Label
                {
                    Style = (Style)this.Resources["CommonProfileLabelStyle"],
                };
                Ldate.SetBinding(Label.TextProperty, "tDate");
                section.Children.Add(Ldate, 1, 0);

                var Lper = new Label
                {
                    Style = (Style)this.Resources["CommonProfileIconLabelStyle"],
                    HorizontalOptions = LayoutOptions.End
                };
                Lper.SetBinding(Label.TextProperty, "Per1");
                section.Children.Add(Lper, 2, 0);

                var separator = new BoxView { Style = (Style)this.Resources["SeparatorStyle"] };
                grid.Children.Add(separator, 0, 2, 1, 2);
                return grid;
            });
        }
    }
}
