/*
 * Checks that a button inside a grid row acts on its own row. Row 1's Attendance button alerts
 * that row's month, and after sign-in, Play on row 2 of the videos list opens row 2's link.
 */
using Xunit;

namespace TeachersApp.Tests
{
    public class GridPageTests
    {
        [Fact]
        public void GridRowsButtonsActOnTheirOwnRow()
        {
            using (var session = new Session())
            {
                var main = session.Do("open MainPage");
                Assert.Contains("[1] January | 100 | Attendance", main);
                Assert.Contains("[alert]  | January | [OK]", session.Do("tap Attendance 1"));
                session.Do("back");
                session.Login("teacher1", "teach123");
                var videos = session.Do("open VideosPage");
                Assert.Contains("[2] Science Fair | https://youtu.be/science-fair", videos);
                Assert.Contains("[browser] https://youtu.be/science-fair", session.Do("tap Play 2"));
            }
        }
    }
}
