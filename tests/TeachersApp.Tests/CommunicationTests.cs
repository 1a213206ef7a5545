/*
 * End-to-end tests of the app's communication screens. Each test opens a Session, logs in and
 * sends scripted commands (tap, select, type, pick, toggle, file, notify, menu, back, show). It
 * checks the screen text these return, the server log and, in places, App.Database directly. A
 * Session can take a callback that edits the JSON seed, to add replies, statuses or attachments.
 * Files to attach are written to a per-test temp folder, which both the constructor and Dispose
 * clear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using TeachersApp.CustomCells;
using TeachersApp.Models;
using Xunit;

namespace TeachersApp.Tests
{
    public class CommunicationTests : IDisposable
    {
        /// <summary>
        /// Bytes of a small PNG image. File writes them to disk, or a seed inlines them as base64,
        /// wherever a test needs a real image attachment.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        /// <summary>
        /// xUnit makes a new instance for each test, so the Guid gives each test its own folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "teachersapp-files-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Creates the folder on first use and returns the full path, which the tests pass to the
        /// session's file command.
        /// </summary>
        string File(string name, byte[] bytes)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            System.IO.File.WriteAllBytes(path, bytes);
            return path;
        }

        public CommunicationTests()
        {
            // Running the same cleanup here means each test starts with TEACHERSAPP_PICK_FILE
            // unset.
            Dispose();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TEACHERSAPP_PICK_FILE", null);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TeacherSendsHomeWorkThatIsListedApprovedAndAnotherDeleted()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                // The homework send flow: pick the first class and the second message category,
                // enter a title and a description, then attach the PNG through the file command
                // and PhotosButton before the final Next.
                session.Do("tap HWEntryButton", "select ClassesListView 0", "tap NextButton", "select MessagesListView 1", "type TitleEntry Fractions", "tap NextButton",
                    "type DescriptionEntry Read pages 42 to 45.", "tap AddButton", "file " + File("worksheet.png", Png), "tap PhotosButton");
                Assert.Contains("eCommunication information successfully sent.", session.Do("tap NextButton"));

                // The sent list shows the new entry with its counts, and Preview opens it with its
                // description.
                var sent = session.Do("back", "tap HWViewButton", "select CategoryListView 1");
                Assert.Contains("[0] Fractions | ", sent);
                Assert.Contains("Sent: 2 | Reach: 0 | Read: 0 | UnRead: 0 [Preview] [Students] [Delete]", sent);
                Assert.Contains("Read pages 42 to 45.", session.Do("tap Preview 0"));

                // On the profile screen the same entry waits for approval. Approving it sends a
                // push, which the server logs.
                var waiting = session.Do("back", "back", "back", "tap ProfileButton", "select ClassesListView 0");
                Assert.Contains("[0] Home Work: Fractions | Ravi Kumar", waiting);
                Assert.Contains("eCommunication information successfully approved.", session.Do("select ItemsListView 0", "tap Approve"));
                Assert.Contains("[push] 9800001001: Home Work - Fractions", session.ServerLog.ToString());

                // Students shows each pupil's status, here Pending. Deleting item 1 removes it, so
                // Science is no longer listed.
                var students = session.Do("tap HWViewButton", "select CategoryListView 1", "tap Students 0");
                Assert.Contains("[0] A1001 | Asha Rao | Pending", students);
                Assert.Contains("Communication information deleted.", session.Do("back", "tap Delete 1"));
                Assert.DoesNotContain("Science", session.Do("tap HWViewButton", "select CategoryListView 1"));
            }
        }

        [Fact]
        public void StudentOpensHomeWorkAttachmentsThenSubmitsAndCompletesIt()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // Home Work starts with 4 unread items for this student.
                Assert.Contains("[1] Home Work | Daily home work | 4", session.Do("tap MessagesButton"));
                Assert.Contains("[photo viewer] ", session.Do("back", "tap CommunicationButton", "tap Image 0"));
                // Opening the image marks attachment 300102 as both read and downloaded in the
                // local database.
                var photo = App.Database.Get_eCommunicationById(300102);
                Assert.Equal("Y", photo.isRead);
                Assert.Equal("Y", photo.isDownload);
                // Opening the document ends with the busy indicator off.
                Assert.Contains("busyindicator (SfBusyIndicator): False", session.Do("tap Document 0"));
                // After the opens above, the Home Work count is 3, one less than before.
                Assert.Contains("[1] Home Work | Daily home work | 3", session.Do("back", "back", "tap MessagesButton"));

                // SUBMIT on the first item opens its thread. A text reply and a photo are sent, so
                // the thread lists 2 items.
                var thread = session.Do("back", "tap CommunicationButton", "tap SUBMIT 0", "type DescriptionEntry All ten are done.", "tap NextButton",
                    "tap PhotosButton", "file " + File("answers.png", Png), "tap PhotosButton");
                Assert.Contains("MessagesListView (SfListView): 2 items", thread);
                Assert.Contains("All ten are done.", thread);
                // Toggling the switch marks the homework complete, so it appears in tab 1's
                // CompletedListView.
                session.Do("toggle SfSwitchCheckBox");
                var completed = session.Do("back", "back", "tap CommunicationButton", "pick tabView 1");
                Assert.Contains("CompletedListView (SfListView): 1 items", completed);
                Assert.Contains("| Mathematics | Exercise 4.2", completed);
            }
        }

        [Fact]
        public void TeacherSeesTheSubmissionInTheStatusTabsAndReplies()
        {
            using (var session = new Session(seed =>
            {
                // The seed adds a student's text reply to communication 3001 and a status row with
                // status C and one submit. The Submit tab shows that row as Submit(1).
                seed["replies"] = JsonNode.Parse(@"[{ ""SchoolId"": 5, ""communication_id"": 3101, ""hw_id"": 3001, ""category_Id"": 12, ""campusId"": 1, ""emp_id"": 1002,
                    ""StudentId"": 1002, ""students"": ""1002"", ""role"": ""S"", ""tdate"": ""today-1 19:00"", ""title"": ""Mathematics"",
                    ""Attachments"": [{ ""comm_trans_id"": 310101, ""slno"": 1, ""content_type"": ""Text"", ""description"": ""Done, all ten."" }] }]");
                seed["commStatus"] = JsonNode.Parse(@"[{ ""SchoolId"": 5, ""communication_id"": 3001, ""StudentId"": 1002, ""status"": ""C"", ""submits"": 1, ""tDate"": ""today-1 19:05"" }]");
            }))
            {
                session.Login("teacher1", "teach123");
                // STUDENTS on item 1 opens the status tabs for the Mathematics homework, with two
                // students pending. Tab 2 lists the student who submitted.
                var pending = session.Do("tap CommunicationButton", "tap STUDENTS 1");
                Assert.Contains("ChapterLabel_Pending (Label): Mathematics", pending);
                Assert.Contains("StudentsPendingListView (SfListView): 2 items", pending);
                Assert.Contains("[0] Vikram Singh | VII - A | ", session.Do("pick tabView 2"));
                Assert.Contains("| Submit(1)", session.Do("show"));
                // Selecting the submission shows the reply text. The teacher's answer joins the
                // thread and sends a push.
                Assert.Contains("Done, all ten.", session.Do("select StudentsSubmitListView 0"));
                Assert.Contains("Check problem 7 again.", session.Do("type DescriptionEntry Check problem 7 again.", "tap NextButton"));
                Assert.Contains("[push] 9800001002: Home Work - Mathematics", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void TeacherAndStudentWriteToEachOtherInTwoWayMessages()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                // SettingsButton and category 0 list students for a direct message, and Select 0
                // starts a thread with the first one.
                var students = session.Do("tap SettingsButton", "select CategoryListView 0");
                Assert.Contains("[0] A1001 | Asha Rao", students);
                var sent = session.Do("tap Select 0", "type DescriptionEntry The project is due on Monday.", "tap NextButton");
                Assert.Contains("[0] Messages | The project is due on Monday.", sent);

                // menu 7 and AddUserButton switch accounts, so the student logs in on the same
                // session and sees both messages.
                session.Do("menu 7", "tap AddUserButton");
                session.Login("student1", "stud123");
                var thread = session.Do("tap MessagesButton", "select CategoryListView 3");
                Assert.Contains("[0] Messages | The project is due on Monday.", thread);
                Assert.Contains("[1] Messages | Please bring your diary tomorrow.", thread);
                // Next with an empty description is refused with a message. A typed message is
                // sent and listed first.
                Assert.Contains("Message not entered.", session.Do("tap NextButton"));
                Assert.Contains("[0] Messages | I will bring it.", session.Do("type DescriptionEntry I will bring it.", "tap NextButton"));
            }
        }

        [Fact]
        public void StudentReadsEventsAndMessagesAndANotificationTapOpensItsMessage()
        {
            // The seed adds a third image attachment to the third communication, with its bytes
            // inline as base64 in Data, so the photo list shows both event images.
            using (var session = new Session(seed => ((JsonArray)seed["communications"][2]["Attachments"]).Add(JsonNode.Parse(@"{ ""comm_trans_id"": 300303,
                ""communication_id"": 3003, ""slno"": 3, ""content_type"": ""Image"", ""content_url"": ""/photos/event-3003-3.png"", ""content_thumb_url"": ""/photos/event-3003-3.png"",
                ""fileName"": ""event-3003-3.png"", ""content_ext"": "".png"", ""Data"": """ + Convert.ToBase64String(Png) + @""" }"))))
            {
                session.Login("student1", "stud123");
                Assert.Contains("| Annual sports day | Sports day is next Friday.", session.Do("tap EventsButton"));
                var photos = session.Do("tap Photos1Button 0");
                Assert.Contains("event-3003-2.png", photos);
                Assert.Contains("event-3003-3.png", photos);
                var messages = session.Do("back", "tap MessagesButton", "select CategoryListView 0");
                Assert.Contains("[0] Parent teacher meeting | ", messages);
                // A notification tap with m3003-1001 opens the Events page showing only Annual
                // sports day. The message opened before it is not shown there.
                var opened = session.Do("back", "back", "notify m3003-1001");
                Assert.Contains("== CommunicationViewPage \"Events\"", opened);
                Assert.Contains("[0] Annual sports day | ", opened);
                Assert.DoesNotContain("Parent teacher meeting", opened);
            }
        }

        [Fact]
        public void SendingNothingOrPickingNoClassIsRefused()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                // Next with no class selected is refused first. Then Add with no description and
                // Next with no content are refused too. The server log has no [comm] entry, so
                // nothing was sent.
                Assert.Contains("Class not selected", session.Do("tap HWEntryButton", "tap NextButton"));
                session.Do("select ClassesListView 2", "tap NextButton", "select MessagesListView 0", "tap NextButton");
                Assert.Contains("Description not entered.", session.Do("tap AddButton"));
                Assert.Contains("Content information not found", session.Do("tap NextButton"));
                Assert.DoesNotContain("[comm]", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void UnreadCountsFollowTheReadMarksKeptPerCategory()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                session.Do("tap MessagesButton");
                Assert.Equal(4, App.Database.Get_eCommunications_UnReads(12));
                Assert.Equal(2, App.Database.Get_eCommunications_UnReads(13));
                var text = App.Database.Get_eCommunicationById(300101);
                // Modify_eCommunication_Read with isRead unchanged leaves category 12 at 4. Once
                // isRead is set to Y, the count drops to 3, and category 13 stays at 2.
                App.Database.Modify_eCommunication_Read(text);
                Assert.Equal(4, App.Database.Get_eCommunications_UnReads(12));
                text.isRead = "Y";
                App.Database.Modify_eCommunication_Read(text);
                Assert.Equal(3, App.Database.Get_eCommunications_UnReads(12));
                Assert.Equal(2, App.Database.Get_eCommunications_UnReads(13));
                // Category 0 counts every category: the 3 and 2 above plus one unread in each of
                // two other categories, 7 in all.
                Assert.Equal(3 + 2 + 1 + 1, App.Database.Get_eCommunications_UnReads(0));
            }
        }

        [Fact]
        public void CategoryLookupsReadTheSchoolsCategoryList()
        {
            // CommunicationCategoryList is static and shared, so the test swaps in its own list
            // and restores the old one in finally.
            var saved = Constants.CommunicationCategoryList;
            Constants.CommunicationCategoryList = new List<eCommunicationCategory>
            {
                new eCommunicationCategory { category_Id = 12, category = "Diary", description = "Daily diary", type_Id = 101 },
                new eCommunicationCategory { category_Id = 14, category = "Parents", description = "Talk to parents", type_Id = 103 }
            };
            try
            {
                // Lookups by type number: 101 maps to category 12, and the missing 102 gives 0.
                // The title lookup falls back to the default passed in. By category id, 14 gives
                // type 103 and the unknown 99 gives an empty title. Only category 14 counts as
                // two-way.
                Assert.Equal(12, Constants.GetCategoryId(101));
                Assert.Equal(0, Constants.GetCategoryId(102));
                Assert.Equal("Diary", Constants.GetCategoryTitle(101, "Home Work"));
                Assert.Equal("Events", Constants.GetCategoryTitle(102, "Events"));
                Assert.Equal("Talk to parents", Constants.GetCategoryDescription(103, "Messages"));
                Assert.Equal(103, Constants.GetCategoryNo_By_Id(14));
                Assert.Equal("", Constants.GetCategoryTitle_By_Id(99));
                Assert.True(Constants.GetCategoryTwoWayComm(14));
                Assert.False(Constants.GetCategoryTwoWayComm(12));
            }
            finally
            {
                Constants.CommunicationCategoryList = saved;
            }
        }

        [Fact]
        public void MessageTemplatesFollowDirectionFileTypeAndContent()
        {
            using (new Session())
            {
                // The template is picked by IsIncoming, then by FileType, and for text by whether
                // Subject holds HTML. HW_Show_15 moves an incoming image to the multi-image
                // template.
                var selector = new MessageDataTemplateSelector();
                Assert.Same(selector.IncomingImageTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "Images" }, null));
                Assert.Same(selector.IncomingImageMultiTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "Images", HW_Show_15 = true }, null));
                Assert.Same(selector.IncomingDocumentTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "Documents" }, null));
                Assert.Same(selector.IncomingVideoTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "Videos" }, null));
                Assert.Same(selector.IncomingTextTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "", Subject = "Hello" }, null));
                Assert.Same(selector.IncomingHtmlTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = true, FileType = "", Subject = "<html><body>Hi</body></html>" }, null));
                Assert.Same(selector.OutgoingImageTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = false, FileType = "Documents" }, null));
                Assert.Same(selector.OutgoingTextTemplate, selector.SelectTemplate(new MessageViewModel { IsIncoming = false, FileType = "", Subject = "Hello" }, null));
            }
        }

        [Fact]
        public void HomeWorkIsShownAsDayCardsAndOtherCategoriesMessageByMessage()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // menu 1 shows Home Work as one card per day, with counts of attachments, photos
                // and videos. menu 3 shows Events message by message, without those counts.
                var homeWork = session.Do("menu 1");
                Assert.Contains("| Mathematics | Exercise 4.2: problems 1 to 10 in the note book. | Attach 1 | Photos 1 | Video 1", homeWork);
                var events = session.Do("menu 3");
                Assert.Contains("[0] Annual sports day | ", events);
                Assert.DoesNotContain("Attach 1", events);
            }
        }
    }
}
