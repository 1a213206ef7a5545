/*
 * End-to-end checks of attendance, leave, calendar, timetable, exam schedule, marks and report
 * cards, each run through one Session whose commands return the rendered page text that the
 * asserts search. Day builds every date as an offset from today, so records seeded and entered
 * relative to today line up on any run. SignOutAndLogin switches users inside one session, so work
 * saved by one role is read back on the other role's screens. Report downloads the PDF whose
 * address a page prints after "[browser] ".
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Text.RegularExpressions;
using TeachersApp.Models;
using Xunit;

namespace TeachersApp.Tests
{
    public class AttendanceTests
    {
        /// <summary>
        /// Formats today plus offset days with the invariant culture, so month patterns such as
        /// dd/MMM/yyyy match the page text on any machine culture; Day(-1) is yesterday and Day(2)
        /// is two days ahead.
        /// </summary>
        static string Day(int offset, string format = "yyyy-MM-dd") => DateTime.Today.AddDays(offset).ToString(format, CultureInfo.InvariantCulture);

        /// <summary>
        /// Fills the leave form with both dates as offsets from today and submits it. It returns
        /// the page text after NextButton so the caller can check the save message.
        /// </summary>
        static string ApplyLeave(Session session, int from, int to, string reason) =>
            session.Do("tap ApplyLeaveButton", $"pick FromDatePicker {Day(from)}", $"pick ToDatePicker {Day(to)}", $"type DescriptionEntry {reason}", "tap NextButton");

        /// <summary>
        /// The caller passes the menu index because it differs by role: these tests use 7 while a
        /// teacher is signed in and 13 while a student is.
        /// </summary>
        static void SignOutAndLogin(Session session, int signOut, string user, string password)
        {
            session.Do($"menu {signOut}", "tap AddUserButton");
            session.Login(user, password);
        }

        /// <summary>
        /// Takes the first non-space run after "[browser] " as the address and waits on the GET
        /// through Result, because the test methods are synchronous. The body comes back as text
        /// for the PDF checks.
        /// </summary>
        static string Report(string page)
        {
            using (var client = new HttpClient())
            {
                return client.GetStringAsync(Regex.Match(page, @"\[browser\] (\S+)").Groups[1].Value).Result;
            }
        }

        [Fact]
        public void TeacherTakesAttendanceAndTheStudentCountsTheAbsentMorning()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                session.Do("tap AttendanceButton", $"pick AttDatePicker {Day(-1)}", "tap Choose 0", "toggle IsProfile 0");
                Assert.Contains("Attendance information successfully sent.", session.Do("tap Save"));
                // Picking the date again reloads the class list, so this row shows what was saved
                // rather than the open form.
                Assert.Contains("[0] VII - A | 2 | 1 | 1 | Choose", session.Do($"pick AttDatePicker {Day(-1)}"));
                SignOutAndLogin(session, 7, "student1", "stud123");
                var summary = session.Do("tap AttendanceButton");
                Assert.Contains("TWDVLabel (Label): 3", summary);
                Assert.Contains("ADVLabel (Label): 1", summary);
                Assert.Contains($"{Day(-1, "dd/MM/yyyy")} | AM", session.Do("tap DetailsButton"));
                Assert.Contains($"{Day(-1, "dd/MM/yyyy")} | A | P", session.Do("open StudentAbsentsPage"));
            }
        }

        [Fact]
        public void TeacherApprovesOneLeaveAndRejectsAnotherAndTheStudentSeesBoth()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                Assert.Contains("Leave information successfully sent.", ApplyLeave(session, 2, 3, "Family function"));
                ApplyLeave(session, 5, 6, "Fever");
                SignOutAndLogin(session, 13, "teacher1", "teach123");
                Assert.Contains("grid (SfListView): 2 items", session.Do("tap ApplyLeaveButton"));
                // Row 0 is the family-function leave, and approving it takes it off the pending
                // list. The next DetailsButton 0 therefore opens the fever leave, which is saved
                // without approval and shows as rejected with its response.
                session.Do("tap DetailsButton 0", "toggle ApproveSwitch", "type RequestReasonEntry Get well soon");
                Assert.Contains("Leave status saved.", session.Do("tap NextButton"));
                Assert.Contains("grid (SfListView): 0 items", session.Do("tap DetailsButton 0", "type RequestReasonEntry Doctor note needed", "tap NextButton"));
                SignOutAndLogin(session, 7, "student1", "stud123");
                var history = session.Do("tap ApplyLeaveButton", "tap BackButton");
                Assert.Contains("Reason: | Fever | Status: | Rejected | Response: | Doctor note needed", history);
                // The history prints dates as dd/MMM/yyyy, so this match relies on Day's invariant
                // month abbreviation.
                Assert.Contains($"From Date: | {Day(2, "dd/MMM/yyyy")} | To Date: | {Day(3, "dd/MMM/yyyy")} | Reason: | Family function | Status: | Approved | Response: | Get well soon", history);
            }
        }

        [Fact]
        public void StudentSeesCalendarTimeTableExamScheduleAndReportCard()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                var upcoming = session.Do("tap SchoolCalendarButton");
                Assert.Contains("grid (SfDataGrid): 2 items", upcoming);
                Assert.DoesNotContain("Sports Day", upcoming);
                // The calendar lists upcoming events by default, and FullSwitch adds past ones
                // such as the event twenty days back.
                Assert.Contains($"{Day(-20, "dd/MMM/yyyy ddd")} | Sports Day", session.Do("toggle FullSwitch"));
                var week = session.Do("back", "tap ClassTimeTableButton", "pick tabView 1");
                Assert.Contains("Monday | 09:00 - 09:45 | Mathematics | Ravi Kumar", week);
                Assert.Contains("09:45 - 10:30 | LIVE | English | Sunita Sharma", week);
                var schedule = session.Do("back", "tap ExamScheduleButton", "pick ExamPicker 1");
                Assert.Contains("ExamPicker (SfComboBox): Half Yearly of 2", schedule);
                Assert.Contains($"[0] {Day(6, "dd/MMM/yyyy ddd")} | Mathematics", schedule);
                var exams = session.Do("back", "tap ExamsButton");
                Assert.Contains("[0] Term 1 | Unit Test 1 | View", exams);
                var report = Report(session.Do("tap View 0"));
                Assert.StartsWith("%PDF-1.4", report);
                // In PDF content each string sits in parentheses, and the ' operator moves to the
                // next line before showing its string. This matches three consecutive report
                // lines, with 22 + 20 giving the 42 / 50 total.
                Assert.Contains("(Mathematics: 22 / 25) ' (English: 20 / 25) ' (Total: 42 / 50)", report);
            }
        }

        [Fact]
        public void TeacherEntersMarksThatShowAgainOnReopening()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                var classes = session.Do("tap ExamsButton", "tap Choose 1");
                Assert.Contains("ExamNameLabel (Label): Half Yearly", classes);
                Assert.Contains("[2] VIII | A | Choose", classes);
                Assert.Contains("StatusLabel (Label): Max 50, not entered", session.Do("tap Choose 0"));
                // Enters 45 in the first row and flips the second row's IsPresent before saving.
                // On reopening, the first row keeps 45 and on, while the second has no marks and
                // off.
                Assert.Contains("Marks information successfully sent.", session.Do("type Marks 0 45", "toggle IsPresent 1", "tap Save"));
                var reopened = session.Do("back", "tap Choose 0");
                Assert.Contains("StatusLabel (Label): Max 50, entered", reopened);
                Assert.Contains("[0] 12 | Asha Rao | 45 | on", reopened);
                Assert.Contains("[1] 13 | Vikram Singh |  | off", reopened);
            }
        }

        [Fact]
        public void LeaveWithoutApplyByIsStoppedByThePage()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // Submitting with Apply By empty raises its alert, and the empty history
                // afterwards shows that nothing was saved.
                Assert.Contains("[alert]  | Apply By not entered | [OK]", session.Do("tap ApplyLeaveButton", "type ParentEntry", "tap NextButton"));
                Assert.Contains("grid (SfListView): 0 items", session.Do("tap BackButton"));
            }
        }

        [Fact]
        public void LeaveMayLastOneDayButNotEndBeforeItBegins()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // A range that ends a day before it starts is refused. The same-day range that
                // follows is accepted with no reason typed, and its history row shows an empty
                // reason.
                Assert.Contains("Apply Leave data not saved.", ApplyLeave(session, 4, 3, "Backwards"));
                Assert.Contains("Leave information successfully sent.", session.Do("back", "tap ApplyLeaveButton", $"pick FromDatePicker {Day(4)}", $"pick ToDatePicker {Day(4)}", "tap NextButton"));
                var history = session.Do("tap ApplyLeaveButton", "tap BackButton");
                Assert.Contains("grid (SfListView): 1 items", history);
                Assert.Contains($"From Date: | {Day(4, "dd/MMM/yyyy")} | To Date: | Reason: |", history);
            }
        }

        [Fact]
        public void AttendanceColumnsFollowTheStudentsOfThePickedDay()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                Assert.Contains("[0] VII - A | 2 | 1 | 1 | Choose", session.Do("tap AttendanceButton", $"pick AttDatePicker {Day(-2)}"));
                var seeded = session.Do("tap Choose 0");
                Assert.Contains("[0] 12 | Asha Rao | on | off", seeded);
                Assert.Contains("[1] 13 | Vikram Singh | on | on", seeded);
                // Turning off row 1's attendance toggle and setting both pickers makes NosLabel
                // read 2. After the save, the class counts move from 1 | 1 to 0 | 2, and on
                // reopening row 1 reads on | off like row 0.
                var absentPm = session.Do("toggle IsAttendance 1", "pick TypePicker 2", "pick AMPMPicker 2");
                Assert.Contains("NosLabel (Label): 2", absentPm);
                Assert.Contains("[1] 13 | Vikram Singh | off", absentPm);
                Assert.Contains("[0] VII - A | 2 | 0 | 2 | Choose", session.Do("tap Save", $"pick AttDatePicker {Day(-2)}"));
                var saved = session.Do("tap Choose 0");
                Assert.Contains("[0] 12 | Asha Rao | on | off", saved);
                Assert.Contains("[1] 13 | Vikram Singh | on | off", saved);
            }
        }

        [Fact]
        public void AdminOpensTheReportCardOfTheStudentChosenInTheApprovalList()
        {
            using (var session = new Session())
            {
                session.Login("admin1", "admin123", 1);
                // The page is opened directly rather than from the approval list, so the campus
                // and student the list would select are set in the static Constants first. The
                // name, class and roll number asserted below are not in this record and so are
                // looked up by Student_Id 1005.
                Constants.SelCampusId = 2;
                Constants.SelStudentResultRecord = new StudentReport { Student_Id = 1005, Mother_Name = "6", Father_Name = "6" };
                Assert.Contains("[0] Term 1 | Unit Test 1 | View", session.Do("open StudentsExamsPage"));
                var report = Report(session.Do("tap View 0"));
                // The backslashes are PDF's escape for literal parentheses inside a string.
                Assert.Contains("(Kiran Das, VI - A, Roll No 2) ' (Unit Test 1 \\(Term 1\\)) ' (English: 21 / 25)", report);
            }
        }
    }
}
