/*
 * xUnit tests that drive a Session with logins and scripted commands (type, tap, toggle, menu,
 * select), then assert on the text each step returns, which names the page and lists controls with
 * their types and values. Each test builds its own Session in a using block so it is disposed
 * after its assertions. The OTP test passes a callback that sets IsOTP on the first school in the
 * seed data, then reads the generated code out of ServerLog.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace TeachersApp.Tests
{
    public class LoginTests
    {
        [Fact]
        public void TeacherLogsInToTheHomeDashboardWithTheTeacherTiles()
        {
            using (var session = new Session())
            {
                var home = session.Login("teacher1", "teach123");
                Assert.Contains("== HomePageNew", home);
                Assert.Contains("SettingsButton (Grid): 2 WAY COMMUN.", home);
                Assert.Contains("BranchPicker (SfComboBox): Main Campus of 2", home);
                Assert.Contains("[5] Change Password", home);
            }
        }

        [Fact]
        public void FailedLoginsShowThePageOrServerMessage()
        {
            using (var session = new Session())
            {
                Assert.Contains("messageLabel (Label): Wrong password", session.Login("teacher1", "nope"));
                Assert.Contains("messageLabel (Label): User name not found", session.Login("nobody", "x"));
                // With the third argument, student1's valid password is rejected with a branch
                // message instead of reaching the home page.
                Assert.Contains("messageLabel (Label): User not in this branch", session.Login("student1", "stud123", 1));
                // Typing passwordEntry with no value leaves it empty, so the login reports the
                // missing password.
                Assert.Contains("Password not entered.", session.Do("type usernameEntry student1", "type passwordEntry", "tap LoginButton"));
                Assert.Contains("Orgnization Code not entered.", session.Do("type orgcodeEntry", "tap LoginButton"));
                Assert.Contains("messageLabel (Label): User name not found", session.Do("type orgcodeEntry 5.", "type passwordEntry stud123", "tap LoginButton"));
            }
        }

        [Fact]
        public void RememberedUserLogsInFromTheListAndCanBeDeleted()
        {
            using (var session = new Session())
            {
                session.Login("admin1", "admin123", 1);
                // Here menu 5 returns the login page, whose remembered-user list holds the one
                // user who logged in.
                var login = session.Do("menu 5");
                Assert.Contains("Users2ListView (SfListView): 1 items", login);
                Assert.Contains("[0] Meena Iyer", login);
                // Selecting row 0 logs that user in without typing credentials.
                Assert.Contains("== HomePageNew", session.Do("select Users2ListView 0"));
                session.Do("menu 5");
                var deleted = session.Do("tap DeleteUserButton 0");
                // Deleting the only remembered user removes the list entirely and shows the ADD
                // USER button instead.
                Assert.DoesNotContain("Users2ListView", deleted);
                Assert.Contains("AddUserButton (SfButton): ADD USER", deleted);
            }
        }

        [Fact]
        public void UserLoggedInWithoutRememberMeIsNotListed()
        {
            using (var session = new Session())
            {
                // Toggling RememberSwitch turns remember-me off, so the login page later shows no
                // list but keeps the username.
                session.Do("toggle RememberSwitch");
                session.Login("teacher1", "teach123");
                var login = session.Do("menu 7");
                Assert.Contains("== LoginPageNew", login);
                Assert.DoesNotContain("Users2ListView", login);
                Assert.Contains("usernameEntry (Entry): teacher1", login);
            }
        }

        [Fact]
        public void SchoolWithOtpAsksForTheCodeTheServerSent()
        {
            using (var session = new Session(seed => seed["schools"][0]["IsOTP"] = true))
            {
                var otpPage = session.Login("student1", "stud123");
                Assert.Contains("mobileEntry (Entry): OTP Sent to 980XXXX001", otpPage);
                // The code never appears on the page, so its digits are taken from the server log
                // and used after a wrong 0000 attempt.
                var otp = Regex.Match(session.ServerLog.ToString(), @"OTP is (\d+)").Groups[1].Value;
                Assert.Contains("Please enter valid OTP", session.Do("type otpEntry 0000", "tap OTPButton"));
                Assert.Contains("== HomePageNew", session.Do("type otpEntry " + otp, "tap OTPButton"));
            }
        }
    }
}
