/*
 * Each test opens its own Session, logs in through the simulated phone and checks the screen text
 * that each Do or Login call returns. Profile details must match the seeded user. A changed
 * password must survive an app restart while the old one is refused.
 */
using Xunit;

namespace TeachersApp.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void ProfileShowsTheLoggedInUsersDetails()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // The two taps run in order, so the menu is opened first and the returned text is
                // the profile screen.
                var profile = session.Do("tap hamburgerButton", "tap ProfileButton");
                Assert.Contains("StudentNameLabel (Label): Asha Rao", profile);
                Assert.Contains("RollNoLabel (Label): 12", profile);
                Assert.Contains("Mohan Rao | Father", profile);
            }
        }

        /// <summary>
        /// The change-password screen sits at a different menu index for each role, and its confirm
        /// button has a different name.
        /// </summary>
        [Theory]
        [InlineData("teacher1", "teach123", 5, "NextButton")]
        [InlineData("student1", "stud123", 12, "SUBMIT")]
        public void ChangedPasswordIsTheOnlyOneThatLogsInNext(string user, string password, int menu, string submit)
        {
            using (var session = new Session())
            {
                session.Login(user, password);
                session.Do($"menu {menu}", "type OldPwdEntry wrong", "type NewPwdEntry fresh9", "type ConfPwdEntry fresh9");
                // The wrong old password is sent first, so the later success also shows that an
                // earlier refusal leaves the entries usable.
                Assert.Contains("Old password is wrong", session.Do("tap " + submit));
                Assert.Contains("Password changed successfully", session.Do($"type OldPwdEntry {password}", "tap " + submit));
                session.Do("toggle RememberSwitch");
                // Restart builds a new Phone on the same phone folder, so whatever the app stored
                // there carries over.
                session.Restart();
                session.Do("tap AddUserButton");
                // After the change, the server refuses the first password and accepts only the new
                // one.
                Assert.Contains("Wrong password", session.Login(user, password));
                Assert.Contains("== HomePageNew", session.Login(user, "fresh9"));
            }
        }
    }
}
