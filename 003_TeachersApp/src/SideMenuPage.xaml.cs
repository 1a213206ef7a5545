/*
 * Builds the side navigation menu for the signed-in user and opens or closes the drawer that holds
 * it. The constructor loads the XAML, sets the hamburger icon, fills MenuItems from the role and
 * permission flags on Constants.UserInfo, and then gives menuListview a reference to
 * navigationDrawer. InitializeComponent must run first because it creates hamburgerButton,
 * menuListview and navigationDrawer, which the later steps use. The hamburger click and a list
 * selection both call ToggleDrawer, so picking an entry flips the drawer back after it was opened.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideMenuPage : ContentPage
    {
        /// <summary>
        /// Menu entries for the current user, rebuilt from scratch on each call to MenuItemsList;
        /// each entry pairs an Id, title and icon file with the page type it stands for.
        /// </summary>
        ObservableCollection<eMasterPageMenuItem> MenuItems;
        public SideMenuPage()
        {
            InitializeComponent();
            // ImageSource.FromFile returns a FileImageSource, and the cast makes that concrete
            // type explicit for the button's ImageSource.
            hamburgerButton.ImageSource = (FileImageSource)ImageSource.FromFile("hamburger.png");
            MenuItemsList();
            // Runs after the menu is built, so menuListview has the drawer it belongs to.
            menuListview.NavigationDrawer = navigationDrawer;
        }

        /// <summary>
        /// The teacher, admin and student blocks are separate if statements rather than else-if, so
        /// a user with more than one role gets each block in turn. For example, a teacher who is
        /// also an admin gets two Home entries, one from each block. Sign Out is appended last
        /// whatever the flags are.
        /// </summary>
        private void MenuItemsList()
        {
            MenuItems = new ObservableCollection<eMasterPageMenuItem>();
            // Teacher entries: Home, Change Password and Settings are always added, while the
            // other entries depend on the user's feature flags.
            if (Constants.UserInfo.IsTeacher)
            {
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                if (Constants.UserInfo.IsAttendance) { MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "attendance.png", TargetType = typeof(Attendance1PageNew) }); }
                if (Constants.UserInfo.IsMarks) { MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Exams", Icon = "exams.png", TargetType = typeof(MarksEntryExamsPage) }); }
                if (Constants.UserInfo.IsDairy)
                {
                    // One flag adds two entries, one for entering communications and one for
                    // viewing them.
                    MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Communication Entry", Icon = "homework.png", TargetType = typeof(HomeWorkClassPage) });
                    MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "Communication View", Icon = "homeworkview.png", TargetType = typeof(CommunicationCategoryPage) });
                }
                if (Constants.UserInfo.IsMSMS) { MenuItems.Add(new eMasterPageMenuItem { Id = 7, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) }); }
                MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings_c.png", TargetType = typeof(StaffChangePasswordPage) });
                MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Settings", Icon = "settings_c.png", TargetType = typeof(Attendance1PageNew) });
            }
            if (Constants.UserInfo.IsAdmin)
            {
                MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                if (Constants.UserInfo.IsMFeeCollection) { MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Fee Collection", Icon = "feeReceipt.png", TargetType = typeof(AdminFeeCollectedPage) }); }
                // Unlike the fee entry above it, this entry has no flag check, so every admin sees
                // it.
                MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Store Collection", Icon = "feeReceipt.png", TargetType = typeof(AdminStoreCollectedPage) });
                if (Constants.UserInfo.IsMFeeDues) { MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "As On Date Fee Dues", Icon = "feeDue.png", TargetType = typeof(AdminFeeDuePage) }); }
                if (Constants.UserInfo.IsMStudents) { MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Students", Icon = "settings.png", TargetType = typeof(Attendance1PageNew) }); }
                if (Constants.UserInfo.IsMSMS) { MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) }); }
            }
            if (Constants.UserInfo.IsStudent)
            {
                // A communication-only student gets a Home entry that opens
                // CommunicationCategoryPage instead of HomePageNew, plus an "All" entry. Both
                // entries use Id 0.
                if (Constants.UserInfo.IsCommunicationOnly)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(CommunicationCategoryPage) });
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "All", Icon = "All.png", TargetType = typeof(CommunicationViewPage) });
                }
                else
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                }
                // The Id is the negated category id from Constants.GetCategoryId. A category id of
                // 5 gives Id -5, which keeps these entries apart from the non-negative fixed Ids
                // used elsewhere in this method. The title comes from GetCategoryTitle, with "Home
                // Work" passed as the fallback text.
                if (Constants.UserInfo.IsDairy) { MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId((int)UserRights.CategoryType.HomeWork), Title = Constants.GetCategoryTitle((int)UserRights.CategoryType.HomeWork, "Home Work"), Icon = "homework.png", TargetType = typeof(CommunicationViewPage) }); }
                if (Constants.UserInfo.IsMessages) { MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId((int)UserRights.CategoryType.Messages), Title = Constants.GetCategoryTitle((int)UserRights.CategoryType.Messages, "Messages"), Icon = "Messages.png", TargetType = typeof(CommunicationCategoryPage) }); }
                if (Constants.UserInfo.IsEvents) { MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId((int)UserRights.CategoryType.Events), Title = Constants.GetCategoryTitle((int)UserRights.CategoryType.Events, "Events"), Icon = "photogallery.png", TargetType = typeof(CommunicationViewPage) }); }
                if (Constants.UserInfo.IsApplyLeave) { MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Apply Leave", Icon = "applyLeave.png", TargetType = typeof(StudentApplyLeavePage) }); }
                if (Constants.UserInfo.IsAttendance) { MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "attendance.png", TargetType = typeof(StudentAttendancePage) }); }
                if (Constants.UserInfo.IsMarks) { MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Report Card", Icon = "feeDue.png", TargetType = typeof(StudentsExamsPage) }); }
                if (Constants.UserInfo.IsExamSchedule) { MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Exam Schedule", Icon = "examSchedule.png", TargetType = typeof(StudentExamSchedulePage) }); }
                if (Constants.UserInfo.IsClassTimeTable) { MenuItems.Add(new eMasterPageMenuItem { Id = 11, Title = "Class TimeTable", Icon = "classTimeTable.png", TargetType = typeof(StudentTimeTablePage) }); }
                if (Constants.UserInfo.IsSchoolCalendar) { MenuItems.Add(new eMasterPageMenuItem { Id = 12, Title = "School Calendar", Icon = "schoolCalendar.png", TargetType = typeof(StudentCalendarPage) }); }
                if (Constants.UserInfo.IsPaid) { MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Fee Receipts", Icon = "feeReceipt.png", TargetType = typeof(StudentFeePaidPage) }); }
                if (Constants.UserInfo.IsDue) { MenuItems.Add(new eMasterPageMenuItem { Id = 9, Title = "Fee Due", Icon = "feeDue.png", TargetType = typeof(StudentFeeDuePage) }); }
                // The student Change Password entry uses Id 13, the same Id as Exam Schedule above
                // it, and a different icon from the teacher's entry.
                MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings.png", TargetType = typeof(StudentChangePasswordPage) });
            }
            // Added outside every role block, so even a user with none of the role flags gets a
            // one-item menu.
            MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Sign Out", Icon = "logout.png", TargetType = typeof(LoginPageNew) });
        }
        private void hamburgerButton_Clicked(object sender, EventArgs e)
        {
            // ToggleDrawer flips the drawer's current state, so one button both opens and closes
            // it.
            navigationDrawer.ToggleDrawer();
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection is not read here. The handler only toggles the drawer, which closes it
            // when the tap came from an open menu.
            navigationDrawer.ToggleDrawer();
        }
    }
}
