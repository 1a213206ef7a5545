using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using TeachersApp.Models;
using Xunit;

namespace TeachersApp.Tests
{
    public class LearnTests
    {
        /// <summary>
        /// Computed once when the class loads, so every schedule in a run uses the same date.
        /// </summary>
        static readonly string Tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

        /// <summary>
        /// Picks the first staff member, sets both ends on Tomorrow and ends with SaveButton.
        /// Session.Do therefore returns the page after the save attempt.
        /// </summary>
        static string[] Schedule(string from, string to, string subject, int type, string url) => new[]
        {
            "tap AddButton", "pick StaffPicker 0", $"pick ScheduleFromDatePicker {Tomorrow}", $"pick ScheduleFromTimePicker {from}",
            $"pick ScheduleToDatePicker {Tomorrow}", $"pick ScheduleToTimePicker {to}", $"type SubjectEntry {subject}",
            $"pick LiveTypePicker {type}", $"type ChannelEntry {url}", "tap SaveButton"
        };

        /// <summary>
        /// Each string is parsed with JsonNode.Parse and added to the seed's liveSchedules array; a
        /// string that is not valid JSON throws when the seed runs.
        /// </summary>
        static Action<JsonObject> Live(params string[] schedules) =>
            seed => schedules.ToList().ForEach(s => seed["liveSchedules"].AsArray().Add(JsonNode.Parse(s)));

        [Fact]
        public void AChapterAStudentOpensIsLoggedForTheTeacherWhoTeachesIt()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                Assert.Contains("[1] English", session.Do("tap LearnButton"));
                Assert.Contains("[0] Chapter 1: Integers | Document | Video", session.Do("tap Mathematics 0"));
                Assert.Contains("== CommunicationPdfPage", session.Do("tap Document 0"));
                // Restarts the app within the same session and signs in as the teacher, so the
                // chapter the student opened is read from the teacher's side.
                session.Restart();
                session.Do("tap AddUserButton");
                session.Login("teacher1", "teach123");
                Assert.Contains("SubjectsListView (SfListView): 1 items", session.Do("tap LearnButton"));
                session.Do("tap Mathematics 0");
                // Chapter 0 lists two students as pending; the student who opened it is on the
                // second tab, and selecting that row shows one logged view.
                Assert.Contains("Students_PendingListView (SfListView): 2 items", session.Do("tap Students 0"));
                Assert.Contains("[0] Asha Rao", session.Do("pick tabView 1"));
                Assert.Contains("grid (SfDataGrid): 1 items", session.Do("select Students_ViewedListView 0"));
            }
        }

        [Fact]
        public void ATeacherSchedulesStartsEditsAndStopsALiveClass()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                session.Do("tap LiveClassButton");
                Assert.Contains("| VII - A (Ravi Kumar) | START |", session.Do(Schedule("10:00", "10:45", "Fractions", 2, "https://meet.example/vii-a")));
                // START asks for the channel address before the class shows as LIVE.
                Assert.Contains("| LIVE |", session.Do("tap START 0", "type usernameEntry https://meet.example/vii-a", "tap SaveButton"));
                Assert.Contains("| STOP | Decimals | Edit", session.Do("tap Edit 0", "type SubjectEntry Decimals", "tap SaveButton"));
                // The answer is given before the tap that raises the stop question. After
                // stopping, no schedule is left pending.
                Assert.Contains("PendingListView (SfListView): 0 items", session.Do("answer Stop Now", "tap STOP 0"));
                // Single throws unless exactly one line names Decimals, so the edited schedule
                // must appear once on the completed tab.
                Assert.Contains("| COMPLETED |", session.Do("pick tabView 1").Split('\n').Single(l => l.Contains("Decimals")));
            }
        }

        [Fact]
        public void AStudentJoinsTheStartedClassOfTheirSectionAndIsCounted()
        {
            // Schedule 7 is live and schedule 8 has not started, and the student's list shows only
            // the live one.
            using (var session = new Session(Live(
                "{ \"SchoolId\": 5, \"schedule_id\": 7, \"CampusId\": 1, \"cls_id\": 7, \"LthreeID\": 3, \"emp_id\": 101, \"schedule_from\": \"today+1 09:00\", \"schedule_to\": \"today+1 09:45\", \"subject\": \"Algebra\", \"chat_type\": \"Zoom\", \"url\": \"https://zoom.example/7\", \"status\": \"L\", \"live_url\": \"https://zoom.example/7\" }",
                "{ \"SchoolId\": 5, \"schedule_id\": 8, \"CampusId\": 1, \"cls_id\": 7, \"LthreeID\": 4, \"emp_id\": 101, \"schedule_from\": \"today+1 11:00\", \"schedule_to\": \"today+1 11:45\", \"subject\": \"Geometry\", \"chat_type\": \"Zoom\", \"url\": \"https://zoom.example/8\", \"status\": \"N\" }")))
            {
                session.Login("student1", "stud123");
                var list = session.Do("tap LiveClassButton");
                Assert.Contains("| Ravi Kumar | LIVE |", list);
                Assert.DoesNotContain("Geometry", list);
                Assert.Contains("[browser] https://zoom.example/7", session.Do("tap LIVE 0"));
                var students = new List<StudentReport>();
                session.Phone.Run(async () => students = await App.TodoManager.GetLiveStudentsAsync(5, 1, "Admission No", "", 7));
                Assert.Equal(new[] { "Asha Rao:Y", "Vikram Singh:N" }, students.Select(s => s.Student_Name + ":" + s.Mother_Name));
            }
        }

        [Fact]
        public void ASchedulesEndMustFollowItsStartAndATeacherTeachesOneClassAtATime()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                session.Do("tap LiveClassButton");
                // An address without a scheme is refused, then an end before the start is refused.
                // The corrected end saves, and a second schedule from 10:30 overlapping
                // 10:00–10:45 is not available.
                Assert.Contains("[alert] Alert | Please enter valid Url", session.Do(Schedule("10:00", "10:45", "Fractions", 2, "meet.example/vii-a")));
                Assert.Contains("[alert] Alert | Channel schedule not saved", session.Do("type ChannelEntry https://meet.example/vii-a", "pick ScheduleToTimePicker 09:00", "tap SaveButton"));
                Assert.Contains("| START |", session.Do("pick ScheduleToTimePicker 10:45", "tap SaveButton"));
                Assert.Contains("[alert] Alert | Channel schedule not available", session.Do(Schedule("10:30", "11:00", "Decimals", 2, "https://meet.example/vii-a")));
            }
        }

        [Fact]
        public void ALiveClassRunsOnAFreeChannelAndListsTheStudentsOfItsSection()
        {
            using (var session = new Session(Live(
                "{ \"SchoolId\": 5, \"schedule_id\": 7, \"CampusId\": 1, \"cls_id\": 8, \"LthreeID\": 5, \"emp_id\": 102, \"schedule_from\": \"today+1 09:00\", \"schedule_to\": \"today+1 09:45\", \"subject\": \"Optics\", \"chat_type\": \"Live\", \"url\": \"https://youtu.be/x\", \"status\": \"L\", \"channel_id\": 1, \"live_url\": \"https://youtu.be/studio-one-live\" }",
                "{ \"SchoolId\": 5, \"schedule_id\": 8, \"CampusId\": 1, \"cls_id\": 7, \"LthreeID\": 3, \"emp_id\": 101, \"schedule_from\": \"today+1 09:00\", \"schedule_to\": \"today+1 09:45\", \"subject\": \"Algebra\", \"chat_type\": \"Live\", \"url\": \"https://youtu.be/x\", \"status\": \"N\" }")))
            {
                session.Login("teacher1", "teach123");
                session.Do("tap LiveClassButton");
                // The seeded live schedule already holds a channel_id, so START on the default
                // choice is refused until StatePicker 1 picks another.
                Assert.Contains("[alert] Alert | Channel not available", session.Do("tap START 0", "tap SaveButton"));
                Assert.Contains("| LIVE |", session.Do("pick StatePicker 1", "tap SaveButton"));
                Assert.Contains("[video] https://www.youtube.com/watch?v=studio-two-live", session.Do("tap LIVE 0", "tap VideoButton"));
                var students = session.Do("tap StudentsButton");
                Assert.Contains("StudentsListView (SearchableChatList): 2 items", students);
                Assert.Contains("[1] Vikram Singh", students);
                // Answering the stop question and tapping StopButton returns to the schedule page,
                // where the class is now on the completed tab.
                Assert.Contains("== LiveClassSchedulePage", session.Do("back", "answer Stop Now", "tap StopButton"));
                Assert.Contains("| COMPLETED |", session.Do("pick tabView 1"));
            }
        }

        [Fact]
        public void AClassWithOneSectionHasItChosenAndItsSchedulesListed()
        {
            using (var session = new Session(Live(
                "{ \"SchoolId\": 5, \"schedule_id\": 7, \"CampusId\": 1, \"cls_id\": 8, \"LthreeID\": 5, \"emp_id\": 101, \"schedule_from\": \"today+1 09:00\", \"schedule_to\": \"today+1 09:45\", \"subject\": \"Optics\", \"chat_type\": \"Zoom\", \"url\": \"https://zoom.example/7\", \"status\": \"N\" }")))
            {
                session.Login("teacher1", "teach123");
                session.Do("tap LiveClassButton");
                // Picking the class fills SectionPicker with A without a section being picked, and
                // its schedule is listed with START.
                var viii = session.Do("pick StatePicker 1");
                Assert.Contains("SectionPicker (SfComboBox): A of 2", viii);
                Assert.Contains("| START |", viii);
            }
        }
    }
}
