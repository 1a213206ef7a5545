/*
 * Checks home pages by role. The admin and student tiles are read from the text Login returns, and
 * the teacher's flyout and drawer menus open their pages. A visitor who skips sign-in sees school
 * pages as web previews and a sign-in prompt elsewhere. Flyout items are chosen by index with
 * menu, so the numbers depend on which menu is showing.
 */
using Xunit;

namespace TeachersApp.Tests
{
    public class HomeTests
    {
        [Fact]
        public void AdminDashboardShowsTheTotalsTheServerComputes()
        {
            using (var session = new Session())
            {
                var home = session.Login("admin1", "admin123", 1);
                Assert.Contains("PayButton (Grid): TODAY STORE", home);
                // Tile captions embed their totals, so these strings check the figures as well as
                // the labels.
                Assert.Contains("Today Fee Collection - 2,2", home);
                Assert.Contains("Today Store Collection - 2", home);
                Assert.Contains("As on Date Dues - 2", home);
            }
        }

        [Fact]
        public void StudentHomeShowsTheTilesOfTheStudentsRights()
        {
            using (var session = new Session())
            {
                var home = session.Login("student1", "stud123");
                Assert.Contains("FeeDueButton (Grid): FEE DUE", home);
                Assert.Contains("GPSButton (Grid): BUS TRACK", home);
                // The student has no SMS tile, so its absence is asserted along with the tiles
                // that are present.
                Assert.DoesNotContain("SMSButton", home);
            }
        }

        [Fact]
        public void FlyoutAndDrawerMenusOpenTheirPagesAndSignOutReturnsToLogin()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                Assert.Contains("== StaffChangePasswordPage", session.Do("menu 5"));
                session.Do("menu 0");
                // menu 0 returns home before the hamburger button opens the drawer, and the
                // drawer's item 4 leads to the subjects page.
                var drawer = session.Do("tap hamburgerButton");
                Assert.Contains("listView (ListView):", drawer);
                Assert.Contains("== LearnSubjectsPage", session.Do("menu 4"));
                Assert.Contains("== LoginPageNew", session.Do("back", "menu 7"));
            }
        }

        [Fact]
        public void VisitorTilesAndMenuShowTheSchoolPagesTheServerNames()
        {
            using (var session = new Session())
            {
                Assert.Contains("== HomePageNoSignInPage", session.Do("tap SkipButton"));
                Assert.Contains("PreviewWebView (WebView): https://demo.school-portal.example/booklist", session.Do("tap BookListButton"));
                Assert.Contains("PreviewWebView (WebView): https://demo.school-portal.example/syllabus", session.Do("back", "menu 4"));
                // A visitor who taps a tile that needs sign-in gets the sign-in prompt instead of
                // the page.
                Assert.Contains("Please Sign In", session.Do("back", "tap AttendanceButton"));
            }
        }

        [Fact]
        public void VisitorFeedBackMenuItemOpensTheFeedBackTilePage()
        {
            using (var session = new Session())
            {
                session.Do("tap SkipButton");
                const string address = "PreviewWebView (WebView): https://demo.school-portal.example/feedback";
                Assert.Contains(address, session.Do("tap FeedBackButton"));
                // The Feed Back menu item opens a titled web preview with the same address as the
                // tile.
                var menu = session.Do("back", "menu 6");
                Assert.Contains("== WebPreviewPage \"Feed Back\"", menu);
                Assert.Contains(address, menu);
            }
        }
    }
}
