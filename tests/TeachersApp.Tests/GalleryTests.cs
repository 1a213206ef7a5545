/*
 * End-to-end checks of the photo gallery, videos, bulk SMS, visitor forms and onboarding pages,
 * run through Session commands, with server requests read back from session.ServerLog. The upload
 * test supplies a file path through the TEACHERSAPP_PICK_FILE environment variable and clears it
 * in finally. Environment variables are process-wide, and the next test expects no picked photo.
 * The SMS tests follow credit counts across sends, and one lowers the seeded credits through the
 * Session constructor.
 */
using System;
using System.IO;
using Xunit;

namespace TeachersApp.Tests
{
    public class GalleryTests
    {
        /// <summary>
        /// Writes the fixed image bytes to a .png file at one temp path, overwriting any earlier
        /// copy, and returns that path.
        /// </summary>
        static string PickablePhoto()
        {
            var file = Path.Combine(Path.GetTempPath(), "teachersapp-gallery-photo.png");
            File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            return file;
        }

        [Fact]
        public void TeacherAddsAPhotoTypeUploadsAPickedPhotoToItAndPlaysAVideo()
        {
            using (var session = new Session())
            {
                Environment.SetEnvironmentVariable("TEACHERSAPP_PICK_FILE", PickablePhoto());
                try
                {
                    session.Login("teacher1", "teach123");
                    // Adds a photo type with serial number 3, which the list then shows as row 1
                    // with its Photos button; the upload steps open that row.
                    session.Do("open PhotoTypesPage", "tap New", "type TitleEntry Annual Day", "type SlNoEntry 3");
                    Assert.Contains("[1] Annual Day | Photos", session.Do("tap NextButton"));
                    session.Do("tap Photos 1", "tap Upload");
                    // The file's name appears against Photo 1, showing that the path set in the
                    // environment variable is what was picked.
                    Assert.Contains("Photo 1: teachersapp-gallery-photo.png", session.Do("tap Photo1Button"));
                    var photos = session.Do("tap NextButton");
                    Assert.Contains("Photos information successfully uploaded.", photos);
                    // The port is left open in the pattern; only the host and the path are fixed.
                    Assert.Matches(@"- \(CachedImage\): http://127\.0\.0\.1:\d+/photos/5-3-2\.png", photos);
                }
                finally
                {
                    // Cleared in finally so the variable does not outlive this test when an assert
                    // above throws.
                    Environment.SetEnvironmentVariable("TEACHERSAPP_PICK_FILE", null);
                }
                session.Do("back", "open VideosPage");
                Assert.Contains("[browser] https://youtu.be/annual-day", session.Do("tap Play 1"));
            }
        }

        [Fact]
        public void UploadWithNoPickedPhotoIsRefusedAndTheTypeStaysEmpty()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                // With the variable unset nothing is picked, so the save is refused and no image
                // appears.
                session.Do("open PhotoTypesPage", "tap Photos 1", "tap Upload");
                var photos = session.Do("tap NextButton");
                Assert.Contains("Photos data not saved.", photos);
                Assert.DoesNotContain("CachedImage", photos);
            }
        }

        [Fact]
        public void BulkSmsGoesToThePickedClassesContactsNowAndScheduled()
        {
            using (var session = new Session())
            {
                session.Login("teacher2", "teach456");
                // Next without a class raises the class alert, and selecting class 0 lists its
                // three contacts.
                Assert.Contains("Class not selected", session.Do("menu 4", "tap NextButton"));
                var contacts = session.Do("tap Select 0");
                Assert.Contains("[2] Neha Gupta | VII | 9800001003", contacts);
                Assert.Contains("ContactsLabel (Label): VII: 3 contacts", contacts);
                session.Do("tap NextButton", "type MessageEntry Sports meet on Friday.");
                var final = session.Do("tap NextButton");
                // Three recipients need 3 credits against the 500 available.
                Assert.Contains("TextSMSReqLabel (Label): 3", final);
                Assert.Contains("TextSMSAvailLabel (Label): 500", final);
                Assert.Contains("Text SMS Sender Id not selected", session.Do("tap NextButton"));
                // A sender id must be picked before the send goes through, and the log line names
                // that sender, the numbers and the message.
                Assert.Contains("Text SMS messages send successfully", session.Do("pick SenderIdPicker 0", "tap NextButton"));
                Assert.Contains("[sms] from DEMOSC to 9800001001,9800001002,9800001003: Sports meet on Friday.", session.ServerLog.ToString());

                session.Do("back", "back", "menu 4", "tap Select 0", "tap NextButton", "type MessageEntry Parents meeting at 10 & 11.", "tap NextButton");
                // Available credits fall from 500 to 497 because the first send used one for each
                // of the three contacts.
                Assert.Contains("TextSMSAvailLabel (Label): 497", session.Do("toggle ScheduleSwitch", "pick ScheduleDatePicker 2030-06-14", "pick ScheduleTimePicker 09:30"));
                session.Do("pick SenderIdPicker 1", "tap NextButton");
                // A scheduled send adds its date and time to the logged request, and the & in the
                // message is logged as typed.
                Assert.Contains("[sms] scheduled for 2030/06/14 09:30 from DSCHOL to 9800001001,9800001002,9800001003: Parents meeting at 10 & 11.", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void SmsLongerThanOneMessageNeedsCreditsForEveryPart()
        {
            using (var session = new Session(seed => seed["smsAccounts"][0]["TextCredits"] = 4))
            {
                session.Login("teacher2", "teach456");
                // 170 characters exceed one 160-character text message, so each of the 3 contacts
                // needs at least two parts. That is 6 credits or more against the 4 seeded, where
                // a one-part message would need only 3.
                session.Do("menu 4", "tap Select 0", "tap NextButton", "type MessageEntry " + new string('a', 170), "tap NextButton", "pick SenderIdPicker 0");
                Assert.Contains("Insufficient Text SMS credits", session.Do("tap NextButton"));
                // The refusal comes before any SMS request reaches the server log.
                Assert.DoesNotContain("[sms]", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void VisitorSendsAnAdmissionEnquiryAnAlumniEntryAndAnInvitation()
        {
            using (var session = new Session())
            {
                session.Do("tap SkipButton", "open ApplyAdmissionPage", "type ContactNameEntry Lata Rao");
                // Without a mobile number the enquiry is refused and nothing is logged. Once
                // filled, BranchPicker 1 is logged as its branch name rather than an index.
                Assert.Contains("Mobile Number not entered", session.Do("tap SEND"));
                Assert.DoesNotContain("[admissionEnquiries]", session.ServerLog.ToString());
                session.Do("type MobileEntry 9811112222", "type PresentClassEntry V", "type AdmissionClassEntry VI",
                    "type PresentSchoolPlaceEntry Sunrise School", "pick BranchPicker 1");
                Assert.Contains("Admission information successfully sent.", session.Do("tap SEND"));
                Assert.Contains("\"ContactName\":\"Lata Rao\",\"Mobile\":\"9811112222\"", session.ServerLog.ToString());
                Assert.Contains("\"Branch\":\"City Campus\"", session.ServerLog.ToString());

                session.Do("back", "open AlumniPage", "type StudentNameEntry Karan Joshi", "type MobileEntry 9822223333", "type EmailEntry karan@example.com",
                    "type FromClassEntry I", "type ToClassEntry X", "type FromYearEntry 2008", "type ToYearEntry 2018", "type OccupationEntry Engineer");
                Assert.Contains("Alumni information successfully sent.", session.Do("tap SEND"));
                // The logged alumni record carries SchoolId 5 ahead of the typed fields.
                Assert.Contains("[alumni] {\"SchoolId\":5,\"StudentName\":\"Karan Joshi\"", session.ServerLog.ToString());

                session.Do("back", "open InviteFriendPage", "type NameEntry Lata Rao", "type MobileEntry 9811112222", "type EmailEntry lata@example.com",
                    "type FriendNameEntry Meera Nair", "type FriendMobileEntry 9833334444", "type FriendEmailEntry meera@example.com");
                Assert.Contains("Invite Friend information successfully sent.", session.Do("tap SEND"));
                Assert.Contains("\"FriendName\":\"Meera Nair\",\"FriendMobile\":\"9833334444\"", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void AboutUsOnboardingAndGalleriesLeadOnAndShowThePhotoTypes()
        {
            using (var session = new Session())
            {
                // Next on the about page leads to the visitor home page. Skip on onboarding
                // returns to the login page, where a teacher then signs in for the gallery pages.
                Assert.Contains("== HomePageNoSignInPage", session.Do("open AboutUsWithScrollPage", "tap NextButtonText"));
                Assert.Contains("[0] Demo School | ", session.Do("back", "back", "open OnBoardingAnimationPage"));
                Assert.Contains("== LoginPageNew", session.Do("tap SkipButton"));
                session.Login("teacher1", "teach123");
                Assert.Contains("[0] Sports Day", session.Do("open Gallery2018Page"));
                // FullScreenImagePage is opened with its arguments in the command: the image
                // address, a title and two further values.
                Assert.Contains("image (Image): https://demo.school-portal.example/gallery/relay.jpg",
                    session.Do("back", "open FullScreenImagePage https://demo.school-portal.example/gallery/relay.jpg Relay 0 1"));
            }
        }
    }
}
