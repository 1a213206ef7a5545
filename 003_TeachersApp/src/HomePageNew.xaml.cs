/*
 * Builds the home screen of tiles for the signed-in user and sends each tile to the page for that
 * feature. The constructor reads the role and feature flags on Constants.UserInfo and counts the
 * tiles that role may show into NoofButtons. It then shapes ControlsGrid from that count, places
 * tiles in order through AddButton, and hides each tile it does not place. Admins also get a
 * dashboard list filled by three server calls, teachers get a branch picker whose choice is
 * written back to UserInfo.CampusId, and students start a GPS device lookup and may be sent
 * straight to a communication page. NoofButtons must be final before the first AddButton call,
 * because both the grid shape and AddButton's column stepping read it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using TeachersApp.Models;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Syncfusion.XForms.ComboBox;
using Plugin.Connectivity;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Xml.Serialization;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class HomePageNew : ContentPage
    {
        /// <summary>
        /// Summary rows for the admin dashboard list. FillDashBoard swaps in a fresh collection,
        /// and each collection call appends at most one item to it when its server reply arrives.
        /// </summary>
        ObservableCollection<eCommunications> HomeWorkList = new ObservableCollection<eCommunications>();
        /// <summary>
        /// Branches returned by the server for the school, kept after FillBranches so they can be
        /// filtered against the user's own branch ids.
        /// </summary>
        IEnumerable<BranchBO> BranchList;
        /// <summary>
        /// Tile count for the current role, built up only in the constructor. Above 8, students and
        /// teachers switch to a three-column layout, and AddButton reads the same value to decide
        /// how to step columns and rows.
        /// </summary>
        int NoofButtons;
        /// <summary>
        /// Only used to set the admin dashboard height, derived from the display height in the
        /// constructor.
        /// </summary>
        double PickerWidth;
        /// <summary>
        /// All layout and visibility is decided here once, from the UserInfo flags at construction
        /// time, so a change of role or flags needs a new page instance to show up.
        /// </summary>
        public HomePageNew()
        {
            // Must run first so that the XAML-named elements used below, such as ControlsGrid and
            // the tiles and labels, exist.
            InitializeComponent();
            // MainDisplayInfo.Height is in pixels, so a 1920-pixel display gives the dashboard
            // 1920 × 0.5 − 200 = 760.
            double DeviceHeight = DeviceDisplay.MainDisplayInfo.Height;
            PickerWidth = DeviceHeight * 0.5;
            PickerWidth -= 200;

            AdminDashboard.HeightRequest = PickerWidth;
            TitleLabel.Text = Constants.SchoolName;
            this.Title = Constants.SchoolName;
            sideMenuButton.NavigationDrawer = navigationDrawer;
            menuListview.NavigationDrawer = navigationDrawer;
            // Each role block adds its tiles to the count, and a user with several roles sums
            // across all three blocks. A teacher with attendance, marks and IsDairy set counts 1 +
            // 1 + 6 + 3 = 11.
            if (Constants.UserInfo.IsTeacher)
            {
                if (Constants.UserInfo.IsAttendance) NoofButtons++;
                if (Constants.UserInfo.IsMarks) NoofButtons++;
                // Each of these three IsDairy checks adds two, so together they add six when the
                // flag is set.
                if (Constants.UserInfo.IsDairy) { NoofButtons++; NoofButtons++; }
                if (Constants.UserInfo.IsDairy) { NoofButtons++; NoofButtons++; }
                if (Constants.UserInfo.IsDairy) { NoofButtons++; NoofButtons++; }
                // Three tiles are counted for every teacher regardless of flags.
                NoofButtons++;
                NoofButtons++;
                NoofButtons++;
            }
            // Admins count one fixed tile, one per management flag and two more fixed ones. With
            // all four flags set that is 1 + 4 + 2 = 7.
            if (Constants.UserInfo.IsAdmin)
            {
                NoofButtons++;
                if (Constants.UserInfo.IsMFeeCollection) NoofButtons++;
                if (Constants.UserInfo.IsMFeeDues) NoofButtons++;
                if (Constants.UserInfo.IsMStudents) NoofButtons++;
                if (Constants.UserInfo.IsMSMS) NoofButtons++;
                NoofButtons++;
                NoofButtons++;
            }
            // Students count one tile per enabled feature flag plus one that is always counted, so
            // all thirteen flags give 14.
            if (Constants.UserInfo.IsStudent)
            {
                if (Constants.UserInfo.IsAttendance) NoofButtons++;
                if (Constants.UserInfo.IsMarks) NoofButtons++;
                if (Constants.UserInfo.IsInbox) NoofButtons++;
                if (Constants.UserInfo.IsDairy) NoofButtons++;
                if (Constants.UserInfo.IsEvents) NoofButtons++;
                if (Constants.UserInfo.IsMessages) NoofButtons++;
                if (Constants.UserInfo.IsPaid) NoofButtons++;
                if (Constants.UserInfo.IsDue) NoofButtons++;
                if (Constants.UserInfo.IsClassTimeTable) NoofButtons++;
                if (Constants.UserInfo.IsSchoolCalendar) NoofButtons++;
                if (Constants.UserInfo.IsApplyLeave) NoofButtons++;
                if (Constants.UserInfo.IsExamSchedule) NoofButtons++;
                if (Constants.UserInfo.IsBusRouteChart) NoofButtons++;             
                NoofButtons++;
            }
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                MainStackLayout.Padding = new Thickness(10, 10, 10, 10);
            }

            // Tiles sit in star columns 0, 2 and 4, and columns 1 and 3 are narrow absolute gaps.
            // Tablets use thinner gaps (3 or 2) than phones (10).
            ControlsGrid.RowDefinitions = new RowDefinitionCollection();
            ControlsGrid.ColumnDefinitions = new ColumnDefinitionCollection();
            ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Absolute) });
            }
            else
            {
                ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) });
            }
            ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // Only students and teachers with more than 8 tiles get the third tile column. Admins
            // always keep two tile columns, however high their count.
            if (Constants.UserInfo.IsStudent || Constants.UserInfo.IsTeacher)
            {
                if (NoofButtons > 8)
                {
                    if (Device.Idiom == TargetIdiom.Tablet)
                    {
                        ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Absolute) });
                    }
                    else
                    {
                        ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) });
                    }
                    ControlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                }
            }

            // The row count is the tile count divided by tiles per row, rounded up. For example, 7
            // tiles in two columns gives 3.5 → 4 rows, and 14 tiles in three columns gives 4.67 →
            // 5 rows.
            double noofrows = Convert.ToDouble(NoofButtons) / 2;
            if (Constants.UserInfo.IsStudent || Constants.UserInfo.IsTeacher)
            {
                if (NoofButtons > 8)
                {
                    noofrows = Convert.ToDouble(NoofButtons) / 3;
                }
            }
            noofrows = Math.Ceiling(noofrows);
            // Each tile row becomes an Auto row followed by a spacer row, so tiles land on even
            // row indexes. On iOS with more than 8 tiles, an extra Auto row is added per band to
            // hold the caption label that AddButton creates, making each band three rows tall.
            for (int i = 0; i < noofrows; i++)
            {
                ControlsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                if (App.DisplaySettings.GetDevice() == "iOS" & NoofButtons > 8)
                {
                    ControlsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    ControlsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Absolute) });
                }
                else
                {
                    ControlsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Absolute) });
                }
            }
            // A final star row takes up any leftover height, so the tile rows keep their natural
            // size at the top.
            ControlsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });


            // Admin tiles reuse the student and teacher tile elements with new captions. They are
            // placed at fixed cells in rows 0, 2, 4 and 6 and columns 0 and 2, instead of through
            // AddButton.
            if (Constants.UserInfo.IsAdmin)
            {
                AdminDashboard.IsVisible = true;
                menuscroll.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
                FeePaidLabel.Text = "TODAY FEE";
                PayLabel.Text = "TODAY STORE";
                FeeDueLabel.Text = "DUES";
                ProfileLabel.Text = "STUDENTS";
                SMSLabel.Text = "COMMUN. ENTRY";
                LearnLabel.Text = "ATTENDANCE";
                LiveClassLabel.Text = "REPORT CARD";

                // row steps by 2 to skip the spacer row after each tile row. A tile whose flag is
                // off is hidden and its cell stays empty, so the other tiles keep their positions.
                // PayButton and LearnButton are placed for every admin without a flag check.
                int row = 0;
                if (Constants.UserInfo.IsMFeeCollection)
                    ControlsGrid.Children.Add(FeePaidButton, 0, row);
                else
                    FeePaidButton.IsVisible = false;
                ControlsGrid.Children.Add(PayButton, 2, row);
                row = row + 2;
                if (Constants.UserInfo.IsMFeeDues)
                    ControlsGrid.Children.Add(FeeDueButton, 0, row);
                else
                    FeeDueButton.IsVisible = false;
                if (Constants.UserInfo.IsMStudents)
                    ControlsGrid.Children.Add(ProfileButton, 2, row);
                else
                    ProfileButton.IsVisible = false;
                row = row + 2;
                if (Constants.UserInfo.IsMSMS)
                    ControlsGrid.Children.Add(SMSButton, 0, row);
                else
                    SMSButton.IsVisible = false;
                ControlsGrid.Children.Add(LearnButton, 2, row);
                row = row + 2;
                // The report card tile appears only when GetCategoryId(108) returns a nonzero id,
                // and it sits alone in the right-hand column of the fourth tile row.
                if (Constants.GetCategoryId(108) == 0)
                    LiveClassButton.IsVisible = false;
                else
                    ControlsGrid.Children.Add(LiveClassButton, 2, row);

                // Tiles that are not part of the admin set are hidden explicitly, so only the
                // admin tiles remain visible.
                HWEntryButton.IsVisible = false;
                HWViewButton.IsVisible = false;
                MessagesButton.IsVisible = false;
                AttendanceButton.IsVisible = false;
                CommunicationButton.IsVisible = false;
                ApplyLeaveButton.IsVisible = false;
                EventsButton.IsVisible = false;
                ExamScheduleButton.IsVisible = false;
                ExamsButton.IsVisible = false;
                ClassTimeTableButton.IsVisible = false;
                SchoolCalendarButton.IsVisible = false;
                GPSButton.IsVisible = false;
                SettingsButton.IsVisible = false;
                // Starts the three dashboard requests; the constructor does not wait for them.
                FillDashBoard();
            }
            else if (Constants.UserInfo.IsTeacher)
            {
                // The branch picker is shown for teachers. FillBranches runs without being
                // awaited, so it may hide the picker again later if the teacher has exactly one
                // branch.
                BranchBorder.IsVisible = true;
                FillBranches();
                // The home-work tile caption comes from category 101's title, falls back to "HOME
                // WORK" when the lookup returns an empty string, and is shown upper-cased.
                string HomeWorkstr = Constants.GetCategoryTitle(101, "Home Work");
                if (HomeWorkstr == "") HomeWorkstr = "HOME WORK";
                CommunicationLabel.Text = HomeWorkstr.ToUpper();
                // SchoolOrgId 69 gets a different home-work image.
                if (Constants.SchoolOrgId == 69)
                {
                    homeworkimg.Source = "homework_oxf.png";
                }
                // x counts tiles placed in the current row, y is the grid row and z the grid
                // column. AddButton advances all three by reference, so the order of the calls
                // below is the order in which tiles fill the grid, left to right and top to
                // bottom.
                int x = 0, y = 0, z = 0;
                AddButton(ControlsGrid, LearnButton, ref x, ref y, ref z);
                AddButton(ControlsGrid, CommunicationButton, ref x, ref y, ref z);
                if (Constants.UserInfo.IsAttendance)
                    AddButton(ControlsGrid, AttendanceButton, ref x, ref y, ref z);
                else
                    AttendanceButton.IsVisible = false;

                if (Constants.UserInfo.IsDairy)
                {
                    AddButton(ControlsGrid, HWEntryButton, ref x, ref y, ref z);
                    AddButton(ControlsGrid, HWViewButton, ref x, ref y, ref z);
                }
                else
                {
                    HWEntryButton.IsVisible = false;
                    HWViewButton.IsVisible = false;
                }
                // ProfileButton is reused here as the approval tile, with its caption changed to
                // "APPROVE".
                if (Constants.UserInfo.IsDairy)
                {
                    AddButton(ControlsGrid, ProfileButton, ref x, ref y, ref z);
                    ProfileLabel.Text = "APPROVE";
                }
                else
                    ProfileButton.IsVisible = false;
                // SettingsButton is reused as the two-way communication tile, and GPSButton opens
                // the staff bus page for teachers through OnGPSButtonClicked.
                if (Constants.UserInfo.IsDairy)
                {
                    AddButton(ControlsGrid, SettingsButton, ref x, ref y, ref z);
                    SettingsLabel.Text = "2 WAY COMMUN.";
                    AddButton(ControlsGrid, GPSButton, ref x, ref y, ref z);
                }
                else
                {
                    GPSButton.IsVisible = false;
                    SettingsButton.IsVisible = false;
                }
                // ApplyLeaveButton and SMSButton are placed for every teacher without a flag
                // check.
                AddButton(ControlsGrid, ApplyLeaveButton, ref x, ref y, ref z);
                if (Constants.UserInfo.IsMarks)
                    AddButton(ControlsGrid, ExamsButton, ref x, ref y, ref z);
                else
                    ExamsButton.IsVisible = false;
                AddButton(ControlsGrid, SMSButton, ref x, ref y, ref z);
                if (Constants.GetCategoryId(108) == 0)
                {
                    LiveClassButton.IsVisible = false;
                }
                else
                {
                    AddButton(ControlsGrid, LiveClassButton, ref x, ref y, ref z);
                }
                // Tiles that belong only to the student or admin sets are hidden for teachers.
                EventsButton.IsVisible = false;
                MessagesButton.IsVisible = false;
                ExamScheduleButton.IsVisible = false;
                ClassTimeTableButton.IsVisible = false;
                SchoolCalendarButton.IsVisible = false;
                FeePaidButton.IsVisible = false;
                FeeDueButton.IsVisible = false;

                PayButton.IsVisible = false;
            }
            else if (Constants.UserInfo.IsStudent)
            {
                // On the student path each tile is placed only when its flag is set and hidden
                // otherwise. Because of this, the visible tiles pack together without gaps, in the
                // order listed.
                HWEntryLabel.Text = "Communication Entry";
                HWViewLabel.Text = "Communication View";
                string HomeWorkstr = Constants.GetCategoryTitle(101, "Home Work");
                if (HomeWorkstr == "") HomeWorkstr = "HOME WORK";
                CommunicationLabel.Text = HomeWorkstr.ToUpper();
                if (Constants.SchoolOrgId == 69)
                {
                    homeworkimg.Source = "homework_oxf.png";
                }
                int x = 0, y = 0, z = 0;
                // For students, the learn tile depends on category 108 having an id and the live
                // class tile on category 109.
                if (Constants.GetCategoryId(108) == 0)
                    LearnButton.IsVisible = false;
                else
                    AddButton(ControlsGrid, LearnButton, ref x, ref y, ref z);
                if (Constants.UserInfo.IsDairy)
                    AddButton(ControlsGrid, CommunicationButton, ref x, ref y, ref z);
                else
                    CommunicationButton.IsVisible = false;
                if (Constants.UserInfo.IsMessages)
                    AddButton(ControlsGrid, MessagesButton, ref x, ref y, ref z);
                else
                    MessagesButton.IsVisible = false;
                if (Constants.UserInfo.IsEvents)
                    AddButton(ControlsGrid, EventsButton, ref x, ref y, ref z);
                else
                    EventsButton.IsVisible = false;
                if (Constants.UserInfo.IsApplyLeave)
                    AddButton(ControlsGrid, ApplyLeaveButton, ref x, ref y, ref z);
                else
                    ApplyLeaveButton.IsVisible = false;
                if (Constants.UserInfo.IsAttendance)
                    AddButton(ControlsGrid, AttendanceButton, ref x, ref y, ref z);
                else
                    AttendanceButton.IsVisible = false;
                if (Constants.UserInfo.IsMarks)
                    AddButton(ControlsGrid, ExamsButton, ref x, ref y, ref z);
                else
                    ExamsButton.IsVisible = false;
                if (Constants.UserInfo.IsExamSchedule)
                    AddButton(ControlsGrid, ExamScheduleButton, ref x, ref y, ref z);
                else
                    ExamScheduleButton.IsVisible = false;
                if (Constants.UserInfo.IsClassTimeTable)
                    AddButton(ControlsGrid, ClassTimeTableButton, ref x, ref y, ref z);
                else
                    ClassTimeTableButton.IsVisible = false;
                if (Constants.UserInfo.IsSchoolCalendar)
                    AddButton(ControlsGrid, SchoolCalendarButton, ref x, ref y, ref z);
                else
                    SchoolCalendarButton.IsVisible = false;
                if (Constants.UserInfo.IsPaid)
                {
                    AddButton(ControlsGrid, FeePaidButton, ref x, ref y, ref z);
                }
                else
                    FeePaidButton.IsVisible = false;
                if (Constants.UserInfo.IsDue)
                    AddButton(ControlsGrid, FeeDueButton, ref x, ref y, ref z);
                else
                    FeeDueButton.IsVisible = false;
                if (Constants.UserInfo.IsBusRouteChart)
                    AddButton(ControlsGrid, GPSButton, ref x, ref y, ref z);
                else
                    GPSButton.IsVisible = false;
                // PayButton shares the IsPaid flag with FeePaidButton, so either both appear or
                // neither does.
                if (Constants.UserInfo.IsPaid)
                {
                    AddButton(ControlsGrid, PayButton, ref x, ref y, ref z);
                }
                else
                    PayButton.IsVisible = false;
                if (Constants.GetCategoryId(109) == 0)
                {
                    LiveClassButton.IsVisible = false;
                }
                else
                {
                    AddButton(ControlsGrid, LiveClassButton, ref x, ref y, ref z);
                }
                HWEntryButton.IsVisible = false;
                HWViewButton.IsVisible = false;
                SMSButton.IsVisible = false;
                SettingsButton.IsVisible = false;
                ProfileButton.IsVisible = false;
                // For SchoolOrgId 49, four tiles get new captions. Their click handlers check the
                // same id and open WebPreviewPage instead of the usual pages.
                if (Constants.SchoolOrgId == 49)
                {
                    if (Constants.UserInfo.IsExamSchedule)
                        ExamScheduleLabel.Text = "Schedule";
                    if (Constants.UserInfo.IsClassTimeTable)
                        ClassTimeTableLabel.Text = "TimeTable";
                    if (Constants.UserInfo.IsPaid)
                        FeePaidLabel.Text = "Online Classes";
                    if (Constants.UserInfo.IsDue)
                        FeeDueLabel.Text = "Current Affairs";
                }
                // Only students look up the GPS device id; the bus tile is disabled when none
                // comes back.
                getGPS_Device();
            }
            // Each tile gets a tap recognizer that calls the same handler as its click, so tapping
            // anywhere in the tile's area opens its page.
            var EvtBell = new TapGestureRecognizer();
            EvtBell.Tapped += (sender, e) =>
            {
                OnHWEntryButtonClicked(sender, e);
            };
            HWEntryButton.GestureRecognizers.Add(EvtBell);

            var EvtBell333 = new TapGestureRecognizer();
            EvtBell333.Tapped += (sender, e) =>
            {
                HWViewButton_Clicked(sender, e);
            };
            HWViewButton.GestureRecognizers.Add(EvtBell333);

            var EvtBell7 = new TapGestureRecognizer();
            EvtBell7.Tapped += (sender, e) =>
            {
                OnProfileButtonClicked(sender, e);
            };
            ProfileButton.GestureRecognizers.Add(EvtBell7);
            var EvtBell5 = new TapGestureRecognizer();
            EvtBell5.Tapped += (sender, e) =>
            {
                MessagesButton_Clicked(sender, e);
            };
            MessagesButton.GestureRecognizers.Add(EvtBell5);
            var EvtBell4 = new TapGestureRecognizer();
            EvtBell4.Tapped += (sender, e) =>
            {
                OnAttendanceButtonClicked(sender, e);
            };
            AttendanceButton.GestureRecognizers.Add(EvtBell4);
            var EvtBell3 = new TapGestureRecognizer();
            EvtBell3.Tapped += (sender, e) =>
            {
                OnCommunicationButtonClicked(sender, e);
            };
            CommunicationButton.GestureRecognizers.Add(EvtBell3);
            var EvtBell6 = new TapGestureRecognizer();
            EvtBell6.Tapped += (sender, e) =>
            {
                OnLearnButtonClicked(sender, e);
            };
            LearnButton.GestureRecognizers.Add(EvtBell6);
            var EvtBell66 = new TapGestureRecognizer();
            EvtBell66.Tapped += (sender, e) =>
            {
                OnLiveClassButtonClicked(sender, e);
            };
            LiveClassButton.GestureRecognizers.Add(EvtBell66);
            var EvtBell2 = new TapGestureRecognizer();
            EvtBell2.Tapped += (sender, e) =>
            {
                EventsButton_Clicked(sender, e);
            };
            EventsButton.GestureRecognizers.Add(EvtBell2);
            var EvtBell22 = new TapGestureRecognizer();
            EvtBell22.Tapped += (sender, e) =>
            {
                ApplyLeaveButton_Clicked(sender, e);
            };
            ApplyLeaveButton.GestureRecognizers.Add(EvtBell22);
            var EvtBell21 = new TapGestureRecognizer();
            EvtBell21.Tapped += (sender, e) =>
            {
                OnExamsButtonClicked(sender, e);
            };
            ExamsButton.GestureRecognizers.Add(EvtBell21);
            var EvtBell222 = new TapGestureRecognizer();
            EvtBell222.Tapped += (sender, e) =>
            {
                ExamScheduleButton_Clicked(sender, e);
            };
            ExamScheduleButton.GestureRecognizers.Add(EvtBell222);
            var EvtBell23 = new TapGestureRecognizer();
            EvtBell23.Tapped += (sender, e) =>
            {
                ClassTimeTableButton_Clicked(sender, e);
            };
            ClassTimeTableButton.GestureRecognizers.Add(EvtBell23);
            var EvtBell231 = new TapGestureRecognizer();
            EvtBell231.Tapped += (sender, e) =>
            {
                SchoolCalendarButton_Clicked(sender, e);
            };
            SchoolCalendarButton.GestureRecognizers.Add(EvtBell231);
            var EvtBell24 = new TapGestureRecognizer();
            EvtBell24.Tapped += (sender, e) =>
            {
                OnFeePaidButtonClicked(sender, e);
            };
            FeePaidButton.GestureRecognizers.Add(EvtBell24);
            var EvtBell25 = new TapGestureRecognizer();
            EvtBell25.Tapped += (sender, e) =>
            {
                OnFeeDueButtonClicked(sender, e);
            };
            FeeDueButton.GestureRecognizers.Add(EvtBell25);
            var EvtBell26 = new TapGestureRecognizer();
            EvtBell26.Tapped += (sender, e) =>
            {
                OnGPSButtonClicked(sender, e);
            };
            GPSButton.GestureRecognizers.Add(EvtBell26);

            var EvtBell27 = new TapGestureRecognizer();
            EvtBell27.Tapped += (sender, e) =>
            {
                OnPayButtonClicked(sender, e);
            };
            PayButton.GestureRecognizers.Add(EvtBell27);
            var EvtBell28 = new TapGestureRecognizer();
            EvtBell28.Tapped += (sender, e) =>
            {
                OnSMSButtonClicked(sender, e);
            };
            SMSButton.GestureRecognizers.Add(EvtBell28);
            var EvtBell29 = new TapGestureRecognizer();
            EvtBell29.Tapped += (sender, e) =>
            {
                OnSettingsButtonClicked(sender, e);
            };
            SettingsButton.GestureRecognizers.Add(EvtBell29);

            getbal();
            // A student who arrives with a category title already set in Constants is sent on at
            // once. "HOME WORK" or "PRACTICE", in any case, opens the home-work view; "LEARN"
            // stays on this page; any other title opens the general communication view.
            if ((Constants.UserInfo.IsStudent) && ((Constants.CategoryTitle != null) && (Constants.CategoryTitle != "")))
            {
                if (Constants.CategoryTitle.ToUpper() == "HOME WORK" | Constants.CategoryTitle.ToUpper() == "PRACTICE")
                {
                    Navigation.PushAsync(new CommunicationViewHWPage());
                }
                else if (Constants.CategoryTitle.ToUpper() != "LEARN")
                {
                    Navigation.PushAsync(new CommunicationViewPageNew());
                }
            }
            // Update Application
            UpdateVersion();
        }
        /// <summary>
        /// Loads branches from the server, saves them locally and fills the picker with only the
        /// branches listed in the user's Class field. It is async void, so the constructor carries
        /// on before it finishes.
        /// </summary>
        private async void FillBranches()
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.None);
            BranchList = await App.TodoManager.GetBranchListAsync(Constants.SchoolOrgId);
            if (BranchList != null)
            {
                // Saved only when the call returned a list; an empty list is still saved before
                // the alert below.
                App.Database.Save_Branches(BranchList);
            }
            UserDialogs.Instance.HideLoading();
            // A null reply and an empty list produce the same alert and leave the picker without
            // items.
            if (BranchList == null)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
            }
            else if (BranchList.Count() == 0)
            {
                await DisplayAlert("Alert", "Branch details not loaded", "OK");
            }
            else
            {
                List<string> UserBranches = new List<string>();
                // Class holds comma-separated branch ids, and matching compares their exact string
                // form, so "3,7" keeps branches 3 and 7, while an entry such as " 7" with a
                // leading space matches nothing.
                UserBranches = Constants.UserInfo.Class.Split(',').ToList();
                List<SfComboBoxItem> Branches = new List<SfComboBoxItem>();
                List<BranchBO> ClassNew = new List<BranchBO> { };
                foreach (var rec in BranchList)
                {
                    if (UserBranches.Contains(rec.BranchId.ToString()))
                    {
                        Branches.Add(new SfComboBoxItem(rec.BranchName, ""));
                        ClassNew.Add(new BranchBO
                        {
                            BranchId = rec.BranchId,
                            BranchName = rec.BranchName
                        });
                    }
                }
                // The picker is bound to the filtered ClassNew list.
                BranchPicker.DataSource = ClassNew;

                // With exactly one matching branch the picker is hidden, since there is nothing to
                // choose. In every non-empty case the first branch is preselected by its BranchId,
                // which BranchPicker_SelectionChanged turns into CampusId when the combo box
                // reports the change.
                if (ClassNew.Count() > 0)
                {
                    if (ClassNew.Count() == 1)
                    {
                        BranchBorder.IsVisible = false;
                    }
                    BranchPicker.SelectedValue = ClassNew.First().BranchId;
                }
            }
        }
        /// <summary>
        /// Resets the dashboard list and starts three requests. Each is async void and not awaited,
        /// so ItemsSource is bound to the empty collection at once, and rows appear as replies
        /// arrive, in whichever order they complete.
        /// </summary>
        private async void FillDashBoard()
        {
            HomeWorkList = new ObservableCollection<eCommunications>();
            // Start and end are the same day, so each collection covers a single date, today.
            GetTodayCollection(DateTime.Now, DateTime.Now);
            GetTodayStoreCollection(DateTime.Now, DateTime.Now);
            GetDueCollection();
            DashBoardListView.ItemsSource = HomeWorkList;
        }

        #region Private Method
        /// <summary>
        /// Fetches today's fee receipts and adds one summary row that holds each receipt number and
        /// amount as an attachment. Without a connection it shows an alert and adds nothing.
        /// FillDashBoard's other two calls make the same check, so an offline admin can see the
        /// alert up to three times.
        /// </summary>
        async void GetTodayCollection(DateTime FromDate, DateTime ToDate)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            // Dates are sent as "yyyy/MM/dd" strings, and UserInfo's StudentId and SchoolId
            // identify the caller.
            var feecollectedbo = await App.TodoManager.GetManagementFeeCollListAsync(
                FromDate.ToString("yyyy/MM/dd"),
                ToDate.ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if (feecollectedbo != null)
            {
                var Item = new eCommunications();
                Item.fileName = "Today Fee Collection - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                // campusId is set to the receipt count times 20, so 3 receipts give 60.
                Item.campusId = feecollectedbo.PaidList.Count * 20;
                foreach (var _item in feecollectedbo.PaidList)
                {
                    Item.Attachments.Add(new eCommunications_Trans() { fileName = _item.ReceiptNo, content_type = _item.Amount.ToString() });
                }
                // The caption is rebuilt after the loop with both counts, for example "Today Fee
                // Collection - 3,3" for three receipts.
                Item.fileName = "Today Fee Collection - " + feecollectedbo.PaidList.Count.ToString() + "," + Item.Attachments.Count.ToString();
                HomeWorkList.Add(Item);
            }
        }
        /// <summary>
        /// Follows the same pattern as the fee call but uses the store endpoint. Its row carries
        /// only the count in its caption and has an empty attachment list.
        /// </summary>
        async void GetTodayStoreCollection(DateTime FromDate, DateTime ToDate)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            var feecollectedbo = await App.TodoManager.GetManagementStoreCollListAsync(
                FromDate.ToString("yyyy/MM/dd"),
                ToDate.ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if (feecollectedbo != null)
            {
                var Item = new eCommunications();
                Item.fileName = "Today Store Collection - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                HomeWorkList.Add(Item);
            }
        }
        /// <summary>
        /// Dues use today's date for both ends of the range. A row is added only when both the
        /// reply and its PaidList are non-null, captioned for example "As on Date Dues - 12".
        /// </summary>
        async void GetDueCollection()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading", Acr.UserDialogs.MaskType.Black);
            var feecollectedbo = await App.TodoManager.GetManagementFeeDueListAsync(
                DateTime.Now.ToString("yyyy/MM/dd"),
                DateTime.Now.ToString("yyyy/MM/dd"),
                Constants.UserInfo.StudentId,
                Constants.UserInfo.SchoolId);

            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            if ((feecollectedbo != null) && (feecollectedbo.PaidList != null))
            {
                var Item = new eCommunications();
                Item.fileName = "As on Date Dues - " + feecollectedbo.PaidList.Count.ToString();
                Item.Attachments = new List<eCommunications_Trans>();
                HomeWorkList.Add(Item);
            }
        }
        #endregion

       
        #region New Tiles
       
        /// <summary>
        /// Offers a store update when the platform reports a store version that differs from the
        /// installed one. It is skipped entirely during a re-login.
        /// </summary>
        async void UpdateVersion()
        {
            if (App.IsReLogin)
                return;

            var PlayStoreVer = DependencyService.Get<IDisplaySettings>().PlayStoreVersion();
            var AppVer = DependencyService.Get<IDisplaySettings>().GetAppVersion();
          
            // Both versions must be positive and unequal. Because this is a plain inequality, a
            // store version lower than the installed one also triggers the prompt. For example,
            // 2.3 against an installed "2.1" prompts, while 2.3 against "2.3" does not.
            if ((PlayStoreVer > 0) && (Convert.ToDouble(AppVer) > 0) && (PlayStoreVer != Convert.ToDouble(AppVer)))
            {
                try
                {
                    // Only "Update Now" acts; Cancel or dismissing the sheet returns without
                    // opening anything.
                    if (await DisplayActionSheet
                        ("A new version of " + Constants.SchoolName + " is available.", "Cancel",
                                null, "Update Now") == "Update Now")
                    {
                        string url = "";
                        // iOS opens the App Store link, and any other platform opens the Play
                        // Store page for Constants.SchoolAndroidId.
                        if (Device.RuntimePlatform == Device.iOS)
                            url = "https://itunes.apple.com/ca/app/idYOUR_APP_STORE_ID?mt=8";
                        else
                            url = "https://play.google.com/store/apps/details?id=" + Constants.SchoolAndroidId;
                        await Xamarin.Essentials.Launcher.OpenAsync(new Uri(url));
                    }
                }
                catch (Exception)
                {
                }
            }
        }
       
        #endregion
        #region New Tiles
        /// <summary>
        /// Places one tile at column CNo and row RowNo, then advances the cursor. Buttons counts
        /// tiles in the current row, RowNo is the grid row and CNo the grid column, and all three
        /// are updated by reference for the next call.
        /// </summary>
        void AddButton(Grid ControlsGrid, Button button, ref int Buttons, ref int RowNo, ref int CNo)
        {
            ControlsGrid.Children.Add(button, CNo, RowNo);
            // On iOS with more than 8 tiles, the caption moves off the button into a 10-point
            // centred label in the Auto row just below, and the button text is cleared.
            if (App.DisplaySettings.GetDevice() == "iOS")
            {
                if(NoofButtons > 8)
                {
                    Label lbl = new Label();
                    lbl.Text = button.Text;
                    lbl.FontSize = 10;
                    lbl.HorizontalOptions = LayoutOptions.Center;
                    lbl.HorizontalTextAlignment = TextAlignment.Center;
                    button.Text = "";
                    ControlsGrid.Children.Add(lbl, CNo, RowNo+1);
                }
               
                
            }
            Buttons ++;
            // Three-column mode cycles CNo 0 → 2 → 4 → 0. After the third tile it moves down 2
            // rows (tile row and spacer), or 3 on iOS to also step past the caption row. With 10
            // tiles on Android, the (column, row) cells are (0,0), (2,0), (4,0), (0,2) and so on,
            // with the tenth tile at (0,6).
            if (NoofButtons > 8)
            {
                if (CNo == 0)
                    CNo = 2;
                else if (CNo == 2)
                    CNo = 4;
                else
                    CNo = 0;
                if (Buttons == 3)
                {
                    RowNo += 2;
                    Buttons = 0;
                    if (App.DisplaySettings.GetDevice() == "iOS")
                        RowNo += 1;
                }
            }
            else
            {
                // Two-column mode alternates CNo between 0 and 2 and moves down 2 rows after every
                // second tile, so 5 tiles fill rows 0, 0, 2, 2, 4.
                if (CNo == 0)
                    CNo = 2;
                else
                    CNo = 0;
                if (Buttons == 2)
                {
                    RowNo += 2;
                    Buttons = 0;
                }
            }
        }

        /// <summary>
        /// Uses the same cursor stepping for tiles that are Grid elements, but adds no iOS caption
        /// label, since a Grid has no Text.
        /// </summary>
        void AddButton(Grid ControlsGrid, Grid button, ref int Buttons, ref int RowNo, ref int CNo)
        {
            ControlsGrid.Children.Add(button, CNo, RowNo);
            Buttons++;
            if (NoofButtons > 8)
            {
                if (CNo == 0)
                    CNo = 2;
                else if (CNo == 2)
                    CNo = 4;
                else
                    CNo = 0;
                if (Buttons == 3)
                {
                    RowNo += 2;
                    Buttons = 0;
                    if (App.DisplaySettings.GetDevice() == "iOS")
                        RowNo += 1;
                }
            }
            else
            {
                if (CNo == 0)
                    CNo = 2;
                else
                    CNo = 0;
                if (Buttons == 2)
                {
                    RowNo += 2;
                    Buttons = 0;
                }
            }
        }
        #endregion 
       
        /// <summary>
        /// Asks the server for the student's GPS device id and stores it in
        /// Constants.GPS_Device_Id; an empty result disables the bus tile.
        /// </summary>
        async void getGPS_Device()
        {
            var ResponceFromServer = await App.TodoManager.GetGPSDeviceIdNewAsync(
                         Constants.UserInfo.SchoolId,
                         Constants.UserInfo.StudentId,
                         Constants.UserInfo.CampusId,
                         Constants.UserInfo.ECode,
                         Constants.UserInfo.Password,
                         "");
            // Quote characters become spaces before trimming, so a quoted reply such as "123"
            // (with its quotes) ends up as 123.
            ResponceFromServer = ResponceFromServer.Replace('"', ' ').Trim();
            // A reply containing "|" keeps only the part before it as the id. When the part after
            // it is exactly ReLogin, the password on UserInfo is cleared and the user record is
            // saved that way.
            if (ResponceFromServer.Contains("|"))
            {
                String[] splitResponceFromServer = ResponceFromServer.Split('|');
                ResponceFromServer = splitResponceFromServer[0];
                if (splitResponceFromServer[1] == "ReLogin")
                {
                    Constants.UserInfo.Password = "";
                    App.Database.Save_User(Constants.UserInfo);
                }
            }
            Constants.GPS_Device_Id = ResponceFromServer;
            if (Constants.GPS_Device_Id == "")
            {
                GPSButton.IsEnabled = false;
            }
        }
        void getbal()
        {

        }
        #region OnClick
        /// <summary>
        /// Signing out clears both the IsLoggedIn application property and App.IsUserLoggedIn
        /// before returning to the login screen.
        /// </summary>
        void OnSignOutButtonClicked(object sender, EventArgs e)
        {
            Xamarin.Forms.Application.Current.Properties["IsLoggedIn"] = false;
            App.IsUserLoggedIn = false;
            App.GoToLogin();
        }
        /// <summary>
        /// Teachers open the attendance entry page; any other role opens the student attendance
        /// page.
        /// </summary>
        void OnAttendanceButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new Attendance1PageNew());
            }
            else
            {
                Navigation.PushAsync(new StudentAttendancePage());
            }
        }
        /// <summary>
        /// Teachers open marks entry; anyone else opens the student exam list.
        /// </summary>
        void OnExamsButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new MarksEntryExamsPage());
            }
            else
            {
                Navigation.PushAsync(new StudentsExamsPage());
            }
        }
        /// <summary>
        /// The entry tile and the SMS tile both open HomeWorkClassPage.
        /// </summary>
        void OnHWEntryButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HomeWorkClassPage());
        }
        void OnSMSButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HomeWorkClassPage());
        }
        /// <summary>
        /// Sets the shared flag IsTwoWayCommunication to true before opening
        /// CommunicationCategoryPage. HWViewButton_Clicked and MessagesButton_Clicked also open
        /// that page without touching this flag.
        /// </summary>
        void OnSettingsButtonClicked(object sender, EventArgs e)
        {
            Constants.IsTwoWayCommunication = true;
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        void OnCreditLimitButtonClicked(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Clears the shared NotApprove flag before opening the category page.
        /// </summary>
        void HWViewButton_Clicked(object sender, EventArgs e)
        {
            Constants.NotApprove = false;
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        void PhotoGalleryButton_Clicked(object sender, EventArgs e)
        {
        }
        void VideoGalleryButton_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The fee-paid tile has three meanings. Admins see today's collections. SchoolOrgId 49
        /// students get WebPreviewPage, with NoSignInPage set to "OnlineClasses" just before the
        /// push. Other students see their paid fees.
        /// </summary>
        void OnFeePaidButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminFeeCollectedPage());
            }else if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "OnlineClasses";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentFeePaidPage());
            }
        }
        /// <summary>
        /// Splits three ways like the fee-paid tile, using "CurrentAffairs" as the NoSignInPage
        /// value for SchoolOrgId 49.
        /// </summary>
        void OnFeeDueButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminFeeDuePage());
            }
            else if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "CurrentAffairs";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentFeeDuePage());
            }
        }
        /// <summary>
        /// The teacher "APPROVE" tile opens CommApproveClassPage with IsAdminResults false;
        /// OnLiveClassButtonClicked opens the same page for admins with the flag true.
        /// </summary>
        void OnProfileButtonClicked(object sender, EventArgs e)
        {
            Constants.IsAdminResults = false;
            Navigation.PushAsync(new CommApproveClassPage());
        }
        /// <summary>
        /// The order of checks matters. Admins, whose tile reads "ATTENDANCE", go to attendance
        /// before any school check. SchoolOrgId 39 goes to the online test. Everyone else gets
        /// category 108 set as the current category before LearnSubjectsPage opens.
        /// </summary>
        void OnLearnButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new Attendance1PageNew());
                return;
            }
            if (Constants.SchoolOrgId == 39)
            {
                Navigation.PushAsync(new OnlineTestPage());
                return;
            }
            Constants.CategoryId = Constants.GetCategoryId(108);
            Constants.CategoryTitle = Constants.GetCategoryTitle(108, "Learn");
            Navigation.PushAsync(new LearnSubjectsPage());
        }
        /// <summary>
        /// For admins this is the "REPORT CARD" tile.
        /// </summary>
        void OnLiveClassButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Constants.IsAdminResults = true;
                Navigation.PushAsync(new CommApproveClassPage());
            }
            else
            {
                Navigation.PushAsync(new LiveClassSchedulePage());
            }
        }
       
        /// <summary>
        /// SchoolOrgId 69 uses this tile for the online test. Otherwise category 101 becomes the
        /// current category, and teachers and students alike open CommunicationViewHWPage.
        /// </summary>
        void OnCommunicationButtonClicked(object sender, EventArgs e)
        {
            if(Constants.SchoolOrgId == 69)
            {
                Navigation.PushAsync(new OnlineTestPage());
                return;
            }
            Constants.CategoryId = Constants.GetCategoryId(101);
            Constants.CategoryTitle = Constants.GetCategoryTitle(101, "Home Work");
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new CommunicationViewHWPage());
            }
            else
            {
                Navigation.PushAsync(new CommunicationViewHWPage());
            }
        }
        /// <summary>
        /// Teachers see the staff bus page and students the student bus page. For students, the
        /// tile is disabled when getGPS_Device found no device.
        /// </summary>
        void OnGPSButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new StaffBusPagePage());
            }
            else
            {
                Navigation.PushAsync(new StudentBusPage());
            }
        }
        /// <summary>
        /// Admins see today's store collection and students the online payment page; any other role
        /// gets no navigation.
        /// </summary>
        void OnPayButtonClicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsAdmin)
            {
                Navigation.PushAsync(new AdminStoreCollectedPage());
            }
            else if (Constants.UserInfo.IsStudent)
            {
                Navigation.PushAsync(new StudentOnlinePayPage());
            }
        }
        /// <summary>
        /// Sets category 102 (default title "Events") as current; both branches open
        /// CommunicationViewPageNew.
        /// </summary>
        void EventsButton_Clicked(object sender, EventArgs e)
        {
            Constants.CategoryId = Constants.GetCategoryId(102);
            Constants.CategoryTitle = Constants.GetCategoryTitle(102, "Events");
            if (Constants.UserInfo.IsStudent)
            {
                Navigation.PushAsync(new CommunicationViewPageNew());
            }
            else
            {
                Navigation.PushAsync(new CommunicationViewPageNew());
            }
        }
        /// <summary>
        /// Category 103 (default title "Messages") is set as current before the category page
        /// opens.
        /// </summary>
        void MessagesButton_Clicked(object sender, EventArgs e)
        {
            Constants.CategoryId = Constants.GetCategoryId(103);
            Constants.CategoryTitle = Constants.GetCategoryTitle(103, "Messages");
            Navigation.PushAsync(new CommunicationCategoryPage());
        }
        /// <summary>
        /// Teachers open leave approval and everyone else opens the leave application page.
        /// </summary>
        void ApplyLeaveButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.UserInfo.IsTeacher)
            {
                Navigation.PushAsync(new LeaveApprovePage());
            }
            else
            {
                Navigation.PushAsync(new StudentApplyLeavePage());
            }
        }
        /// <summary>
        /// SchoolOrgId 49 shows WebPreviewPage with the "Schedule" value; other schools show the
        /// exam schedule page.
        /// </summary>
        void ExamScheduleButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "Schedule";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentExamSchedulePage());
            }
        }
        /// <summary>
        /// Follows the same pattern as the exam schedule tile, with the "TimeTable" value.
        /// </summary>
        void ClassTimeTableButton_Clicked(object sender, EventArgs e)
        {
            if (Constants.SchoolOrgId == 49)
            {
                Constants.NoSignInPage = "TimeTable";
                Navigation.PushAsync(new WebPreviewPage());
            }
            else
            {
                Navigation.PushAsync(new StudentTimeTablePage());
            }
        }
        void SchoolCalendarButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new StudentCalendarPage());
        }
        void BackButtonPressed(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Whenever the page size changes, sets iOSSafeArea's height to the stored safe-area inset,
        /// but only when AppSettings reports the safe area as enabled.
        /// </summary>
        void ContentPage_SizeChanged(object sender, System.EventArgs e)
        {
            if (AppSettings.Instance.IsSafeAreaEnabled)
                iOSSafeArea.Height = AppSettings.Instance.SafeAreaHeight;
        }

        /// <summary>
        /// Writes the chosen branch into UserInfo.CampusId. Nothing changes when the device is
        /// offline or the selection is cleared (index -1).
        /// </summary>
        async void BranchPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Not Connected", "Please check internet connection", "OK");
                return;
            }
            if (BranchPicker.SelectedIndex == -1)
                return;
            // SelectedValue goes through Convert.ToInt32, so it must hold a numeric id such as the
            // BranchId set in FillBranches.
            Constants.UserInfo.CampusId = Convert.ToInt32(BranchPicker.SelectedValue);
        }

        /// <summary>
        /// Each dashboard row gets a fixed height of 20; setting Handled makes the list use that
        /// size instead of measuring the item.
        /// </summary>
        void DashBoardListView_QueryItemSize(object sender, Syncfusion.ListView.XForms.QueryItemSizeEventArgs e)
        {
            e.ItemSize = 20;
            e.Handled = true;
        }
    }
}
