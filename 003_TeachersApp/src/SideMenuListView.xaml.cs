/*
 * Builds the side-menu entries for the signed-in user and opens the page for whichever entry is
 * tapped. The constructor fills an ObservableCollection from the role and feature flags on
 * Constants.UserInfo and binds it to the XAML list view. The Teacher, Admin and Student blocks are
 * separate checks, so a user with several role flags gets each block's items in turn. Selecting an
 * entry closes the drawer and either signs out or creates the entry's page type and pushes it. The
 * NavigationDrawer property must be assigned by the host before any selection is made.
 */
using System;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideMenuListView : ContentView
    {
        /// <summary>
        /// Set from outside this view; selection calls ToggleDrawer on it, so a null value throws
        /// inside the handler's try block and no page opens.
        /// </summary>
        public SfNavigationDrawer NavigationDrawer { get; set; }
        /// <summary>
        /// Filled once during construction, so the menu shows the UserInfo flags as they were when
        /// this view was created.
        /// </summary>
        ObservableCollection<eMasterPageMenuItem> MenuItems;
        public SideMenuListView()
        {
            // Must come first because it creates listView, which is assigned at the end of the
            // constructor.
            InitializeComponent();
            // Runs before the binding so that ItemsSource receives a populated collection rather
            // than null.
            MenuItemsList();
            listView.ItemsSource = MenuItems;

        }
        /// <summary>
        /// Appends entries in display order: Teacher items, then Admin items, then Student items,
        /// with Sign Out added last for every user. An entry is shown only when its role flag and,
        /// where present, its feature flag on Constants.UserInfo are true.
        /// </summary>
        private void MenuItemsList()
        {
            MenuItems = new ObservableCollection<eMasterPageMenuItem>();
            if(Constants.UserInfo.IsTeacher)
            {
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                if (Constants.UserInfo.IsAttendance)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "attendance.png", TargetType = typeof(Attendance1PageNew) });
                }
                if (Constants.UserInfo.IsMarks)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Exams", Icon = "exams.png", TargetType = typeof(MarksEntryExamsPage) });
                }
                // Home Work and Learn are added for every teacher, regardless of the feature flags
                // checked around them.
                MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Home Work", Icon = "icon.png", TargetType = typeof(CommunicationViewHWPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = 9, Title = "Learn", Icon = "icon.png", TargetType = typeof(LearnSubjectsPage) });
                if (Constants.UserInfo.IsDairy)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Communication Entry", Icon = "homework.png", TargetType = typeof(HomeWorkClassPage) });
                    MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "Communication View", Icon = "homeworkview.png", TargetType = typeof(CommunicationCategoryPage) });
                }
                if (Constants.UserInfo.IsMSMS)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 7, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) });
                }
                MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings_c.png", TargetType = typeof(StaffChangePasswordPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Settings", Icon = "settings_c.png", TargetType = typeof(Attendance1PageNew) });
            }
           if(Constants.UserInfo.IsAdmin)
            {
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                if (Constants.UserInfo.IsMFeeCollection)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Fee Collection", Icon = "feeReceipt.png", TargetType = typeof(AdminFeeCollectedPage) });
                }
                // Added for every admin; unlike the fee collection entry above it, this one has no
                // feature flag.
                MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Store Collection", Icon = "feeReceipt.png", TargetType = typeof(AdminStoreCollectedPage) });
                if (Constants.UserInfo.IsMFeeDues)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "As On Date Fee Dues", Icon = "feeDue.png", TargetType = typeof(AdminFeeDuePage) });
                }
                if(Constants.UserInfo.IsMStudents)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Students", Icon = "settings.png", TargetType = typeof(Attendance1PageNew) });
                }
                if (Constants.UserInfo.IsMSMS)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) });
                }
            }
            if(Constants.UserInfo.IsStudent)
            {
                // Communication-only students get a Home that opens CommunicationCategoryPage plus
                // an All entry, instead of the usual HomePageNew.
                if (Constants.UserInfo.IsCommunicationOnly)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(CommunicationCategoryPage) });
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "All", Icon = "All.png", TargetType = typeof(CommunicationViewPage) });
                }
                else
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                }
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Learn", Icon = "learn.png", TargetType = typeof(LearnSubjectsPage) });
                if (Constants.UserInfo.IsDairy)
                {
                    // The Id is the negated category id. Selection turns a negative Id back into
                    // Constants.CategoryId, so the page opens for that category. For example, if
                    // GetCategoryId(101) returns 5, the Id is -5 and selection sets CategoryId to
                    // 5. A returned 0 gives Id 0, which is not negative, so CategoryId is left
                    // unchanged. The title falls back to the text given here according to
                    // GetCategoryTitle.
                    MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId(101), Title = Constants.GetCategoryTitle(101, "Home Work"), Icon = "homework.png", TargetType = typeof(CommunicationViewHWPage) });
                }
                if (Constants.UserInfo.IsMessages)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId(103), Title = Constants.GetCategoryTitle(103, "Messages"), Icon = "Messages.png", TargetType = typeof(CommunicationCategoryPage) });
                }
                if (Constants.UserInfo.IsEvents)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId(102), Title = Constants.GetCategoryTitle(102, "Events"), Icon = "photogallery.png", TargetType = typeof(CommunicationViewPageNew) });
                }
                if (Constants.UserInfo.IsApplyLeave)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Apply Leave", Icon = "applyLeave.png", TargetType = typeof(StudentApplyLeavePage) });

                }
                if (Constants.UserInfo.IsAttendance)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "attendance.png", TargetType = typeof(StudentAttendancePage) });
                }
                if (Constants.UserInfo.IsMarks)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Report Card", Icon = "feeDue.png", TargetType = typeof(StudentsExamsPage) });
                }
                if (Constants.UserInfo.IsExamSchedule)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Exam Schedule", Icon = "examSchedule.png", TargetType = typeof(StudentExamSchedulePage) });
                }
                if (Constants.UserInfo.IsClassTimeTable)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 11, Title = "Class TimeTable", Icon = "classTimeTable.png", TargetType = typeof(StudentTimeTablePage) });
                }
                if (Constants.UserInfo.IsSchoolCalendar)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 12, Title = "School Calendar", Icon = "schoolCalendar.png", TargetType = typeof(StudentCalendarPage) });
                }
                if (Constants.UserInfo.IsPaid)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Fee Receipts", Icon = "feeReceipt.png", TargetType = typeof(StudentFeePaidPage) });
                }
                if (Constants.UserInfo.IsDue)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 9, Title = "Fee Due", Icon = "feeDue.png", TargetType = typeof(StudentFeeDuePage) });
                }
               
                // Pay Online and Change Password are added for every student without a feature
                // check.
                MenuItems.Add(new eMasterPageMenuItem { Id = 7, Title = "Pay Online", Icon = "pay.png", TargetType = typeof(StudentOnlinePayPage) });

                MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings.png", TargetType = typeof(StudentChangePasswordPage) });
            }
            // Added after all role blocks, so it is the last entry, even for a user with no role
            // flag set.
            MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Sign Out", Icon = "logout.png", TargetType = typeof(LoginPageNew) });
        }


        /// <summary>
        /// Handles a tap on a list entry. The drawer is toggled before the item is inspected, so it
        /// closes even when the selection is null.
        /// </summary>
        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Runs before the null check, so the drawer is toggled even when the selection is
                // cleared.
                NavigationDrawer.ToggleDrawer();
                var item = e.SelectedItem as eMasterPageMenuItem;
                if (item != null)
                {
                    // Sign Out is recognised by its Title, not its Id, because Id 10 is also used
                    // by Home Work and Apply Leave.
                    if (item.Title == "Sign Out")
                    {
                        // Clears the stored category title, marks the user as logged out both in
                        // the persisted Application properties and in the App flags, then returns
                        // to the login screen. No page is pushed on this path.
                        Constants.CategoryTitle = "";
                        Application.Current.Properties["IsLoggedIn"] = false;
                        App.IsUserLoggedIn = false;
                        App.IsReLogin = true;
                        App.GoToLogin();
                    }
                    else
                    {
                        // Only category entries carry negative Ids. For all other entries,
                        // Constants.CategoryId keeps whatever value it had before.
                        if (item.Id < 0)
                        {
                            Constants.CategoryId = Math.Abs(item.Id);
                        }
                        // The TargetType needs a public parameterless constructor and must derive
                        // from Page. Otherwise CreateInstance or the cast throws, the catch below
                        // absorbs it, and nothing is pushed.
                        Page page = (Page)Activator.CreateInstance(item.TargetType);
                        // Uses the menu text as the page title, so category entries show the title
                        // returned by GetCategoryTitle.
                        page.Title = item.Title;
                        // Pushes onto the navigation stack of this view's own Navigation, so the
                        // host page must be inside a NavigationPage for the push to show anything.
                        Navigation.PushAsync(page);
                    }
                }


            }
            catch (Exception)
            {
            }
        }
    }
}
