/*
 * Builds the app's menu page. The constructor loads the XAML, fills the header with the user's
 * photo and name from Constants.UserInfo, and makes a tap on the profile image open the profile
 * page. The nested view model builds the list of menu items once, when it is constructed, from
 * role and feature flags on the same Constants.UserInfo. Those flags must therefore be set before
 * this page is created, and later changes to them do not rebuild the menu.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class eMasterPageMaster : ContentPage
    {
        /// <summary>
        /// Exposes the XAML-named ListViewMenuItems so code outside this page can reach the menu
        /// list.
        /// </summary>
        public ListView ListView { get { return ListViewMenuItems; } }

        public eMasterPageMaster()
        {
            // Must run first, because StudentPhoto, StudentLabel and profileImage are created here
            // and would be null before it.
            InitializeComponent();

            // The view model fills MenuItems only in its constructor, so the menu's contents are
            // fixed here for the page's lifetime.
            BindingContext = new eMasterPageMasterViewModel();

            StudentPhoto.Source = Constants.UserInfo.PhotoPath;

            StudentLabel.Text = Constants.UserInfo.StudentName;

            var tap = new TapGestureRecognizer();
            // Both NavigateTo branches cast Application.Current.MainPage to eMasterPage, so any
            // other main page type makes the cast throw InvalidCastException.
            tap.Tapped += (sender, e) =>
            {
                // Only Android is version-checked. Any other device string goes straight to the
                // main page's NavigateTo.
                if (App.DisplaySettings.GetDevice() == "Android")
                {
                    // The major version is the text before the first dot. For example, "4.4.2"
                    // gives 4 and falls back to Navigation.PushAsync, while "8.1" gives 8 and uses
                    // NavigateTo. A non-numeric first segment makes Convert.ToInt32 throw.
                    if (Convert.ToInt32(App.DisplaySettings.GetVersion().Split('.')[0]) >= 5)
                        ((eMasterPage)Application.Current.MainPage).NavigateTo(new StudentProfilePage());
                    else
                        Navigation.PushAsync(new StudentProfilePage());
                }
                    
                else
                    ((eMasterPage)Application.Current.MainPage).NavigateTo(new StudentProfilePage());
            };

            profileImage.GestureRecognizers.Add(tap);


        }

        /// <summary>
        /// Appends one section per role flag, in the order teacher, admin, student. The role checks
        /// are separate ifs, so a user with several role flags gets several sections, each starting
        /// with its own Home item. With no role flag set, the menu holds only Sign Out.
        /// </summary>
        class eMasterPageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<eMasterPageMenuItem> MenuItems { get; }

            public eMasterPageMasterViewModel()
            {
                MenuItems = new ObservableCollection<eMasterPageMenuItem>();

                // In the teacher section, Home, Change Password and Settings are added
                // unconditionally, and every other entry depends on its feature flag.
                if (Constants.UserInfo.IsTeacher)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                    if (Constants.UserInfo.IsAttendance)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "attendance_c.png", TargetType = typeof(Attendance1PageNew) });
                    
                    if(Constants.UserInfo.IsMarks)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Exams", Icon = "exams_c.png", TargetType = typeof(MarksEntryExamsPage) });
                    // IsDairy adds two items together: Communication Entry opens HomeWorkClassPage
                    // and Communication View opens CommunicationCategoryPage.
                    if(Constants.UserInfo.IsDairy)
                    {
                        MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Communication Entry", Icon = "Events.png", TargetType = typeof(HomeWorkClassPage) });
                        MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "Communication View", Icon = "Observations.png", TargetType = typeof(CommunicationCategoryPage) });
                    }

                    if (Constants.UserInfo.IsMSMS)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 7, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) });

                    MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings_c.png", TargetType = typeof(StaffChangePasswordPage) });

                    MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Settings", Icon = "settings_c.png", TargetType = typeof(Attendance1PageNew) });
                }

                // In the admin section, Home and Today Store Collection are unconditional, and the
                // fee, students and SMS items each follow their own flag.
                if (Constants.UserInfo.IsAdmin)
                {
                    MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                    if (Constants.UserInfo.IsMFeeCollection)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Fee Collection", Icon = "feeReceipt_c.png", TargetType = typeof(AdminFeeCollectedPage) });

                    MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Today Store Collection", Icon = "feeReceipt_c.png", TargetType = typeof(AdminStoreCollectedPage) });

                    if(Constants.UserInfo.IsMFeeDues)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "As On Date Fee Dues", Icon = "feeDue_c.png", TargetType = typeof(AdminFeeDuePage) });
                    
                        if (Constants.UserInfo.IsMStudents)
                            MenuItems.Add(new eMasterPageMenuItem { Id = 3, Title = "Students", Icon = "settings_c.png", TargetType = typeof(Attendance1PageNew) });

                    if (Constants.UserInfo.IsMSMS)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 4, Title = "SMS", Icon = "sms.png", TargetType = typeof(belvoMextionContactBookPage) });
                }

                // In the student section, IsCommunicationOnly decides the start of the list. When
                // set, Home opens CommunicationCategoryPage and an extra All item opens
                // CommunicationViewPage. Otherwise Home opens HomePageNew.
                if (Constants.UserInfo.IsStudent)
                {
                    if (Constants.UserInfo.IsCommunicationOnly)
                    {
                        MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(CommunicationCategoryPage) });
                        MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "All", Icon = "All.png", TargetType = typeof(CommunicationViewPage) });
                    }
                    else
                        MenuItems.Add(new eMasterPageMenuItem { Id = 0, Title = "Home", Icon = "icon.png", TargetType = typeof(HomePageNew) });
                    // For category items the Id is the negated result of Constants.GetCategoryId
                    // for the code (101, 103 or 102). The title comes from
                    // Constants.GetCategoryTitle, called with the same code and a literal title.
                    if (Constants.UserInfo.IsDairy)
                        MenuItems.Add(new eMasterPageMenuItem { Id =-Constants.GetCategoryId(101), Title = Constants.GetCategoryTitle(101, "Home Work"), Icon = "homework_c.png", TargetType = typeof(CommunicationViewPage) });
                    if (Constants.UserInfo.IsMessages)
                        MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId(103), Title = Constants.GetCategoryTitle(103,"Messages"), Icon = "Messages_c.png", TargetType = typeof(CommunicationCategoryPage) });
                    if (Constants.UserInfo.IsEvents)
                        MenuItems.Add(new eMasterPageMenuItem { Id = -Constants.GetCategoryId(102), Title = Constants.GetCategoryTitle(102, "Events"), Icon = "photogallery_c.png", TargetType = typeof(CommunicationViewPage) });
                    if (Constants.UserInfo.IsApplyLeave)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Apply Leave", Icon = "applyLeave_c.png", TargetType = typeof(StudentApplyLeavePage) });
                    if (Constants.UserInfo.IsAttendance)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 1, Title = "Attendance", Icon = "examSchedule_c.png", TargetType = typeof(StudentAttendancePage) });
                    if(Constants.UserInfo.IsMarks)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 2, Title = "Report Card", Icon = "feeDue_c.png", TargetType = typeof(StudentsExamsPage) });
                    if (Constants.UserInfo.IsExamSchedule)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Exam Schedule", Icon = "examSchedule_c.png", TargetType = typeof(StudentExamSchedulePage) });
                    if (Constants.UserInfo.IsClassTimeTable)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 11, Title = "Class TimeTable", Icon = "classTimeTable_c.png", TargetType = typeof(StudentTimeTablePage) });
                    if (Constants.UserInfo.IsSchoolCalendar)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 12, Title = "School Calendar", Icon = "schoolCalendar_c.png", TargetType = typeof(StudentCalendarPage) });
                    if (Constants.UserInfo.IsPaid)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 8, Title = "Fee Receipts", Icon = "feeReceipt_c.png", TargetType = typeof(StudentFeePaidPage) });
                    if (Constants.UserInfo.IsDue)
                        MenuItems.Add(new eMasterPageMenuItem { Id = 9, Title = "Fee Due", Icon = "feeDue_c.png", TargetType = typeof(StudentFeeDuePage) });

                    // Change Password is the last student item and is added whatever feature flags
                    // are set.
                    MenuItems.Add(new eMasterPageMenuItem { Id = 13, Title = "Change Password", Icon = "settings_c.png", TargetType = typeof(StudentChangePasswordPage) });
                }

                // Sign Out sits outside every role block, so it is always the final item, whatever
                // flags are set.
                MenuItems.Add(new eMasterPageMenuItem { Id = 10, Title = "Sign Out", Icon = "logout.png", TargetType = typeof(LoginPageNew) });
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills propertyName with the calling member's name, so a call from a
            /// property named Title with no argument raises PropertyChanged for "Title".
            /// </summary>
            void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
