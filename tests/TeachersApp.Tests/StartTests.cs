/*
 * Checks that a new session opens on the login page, and that tapping login with no user name
 * shows an alert while staying on that page.
 */
using Xunit;

namespace TeachersApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void AppStartsOnLoginPageAndAsksForTheUserName()
        {
            using (var session = new Session())
            {
                Assert.Contains("== LoginPageNew", session.Screen);
                var reply = session.Do("tap LoginButton");
                Assert.Contains("[alert]  | User Name not entered. | [OK]", reply);
                Assert.Contains("== LoginPageNew", reply);
            }
        }
    }
}
