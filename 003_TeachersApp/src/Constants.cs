/*
 * Holds process-wide settings and session state as static properties of one class. Get-only
 * properties fix the school identity, startup choices and theme colors as hex strings. Settable
 * properties carry the signed-in user, notification details, the chosen communication category,
 * and the selected records, lists and media values; any code can set them and read them later, and
 * a value stays until something overwrites it. The category helpers search
 * CommunicationCategoryList, matching a category number against type_Id or an id against
 * category_Id, and return 0, an empty string or the caller's default when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TeachersApp.Models;
using TeachersApp.Models.About;

namespace TeachersApp
{
    public static class Constants
    {
        public static string SchoolName { get; } = "Demo School";
        public static int SchoolOrgId { get; } = 5;
        public static string SchoolAndroidId { get; } = "com.schoolportal.teachersapp";
        public static bool IsDirectSchool { get; } = false;
        public static bool IsBranchSelect { get; } = true;
        public static int SMS_BranchId { get; } = 0;
        public static string First_ContactsType { get; } = "ContactsBook";
        public static string First_InvitationType { get; } = "SMS";
        public static string RecordAudioFile { get; } = "record.mp3";

        public static string text_color { get; } = "#000000";
        public static string text_bg_color { get; } = "#ffffff";
        public static string photo_text_color { get; } = "#000000";
        public static string photo_bg_color { get; } = "#e3f2fd";
        public static string video_text_color { get; } = "#000000";
        public static string video_bg_color { get; } = "#fce4ec";
        public static string hw_bg_color { get; } = "#fff8e1";
        public static string subj_bg_color { get; } = "#e8f5e9";

        /// <summary>
        /// These session values have no initializer, so strings and objects read null and flags
        /// read false until they are assigned.
        /// </summary>
        public static string Username { get; set; }
        public static string Password { get; set; }
        public static User UserInfo { get; set; }
        public static bool IsLocal { get; set; }
        public static bool IsOTPLogin { get; set; }
        public static bool IsMainLoad { get; set; }
        /// <summary>
        /// IsFirst is the only settable flag in this class that starts true.
        /// </summary>
        public static bool IsFirst { get; set; } = true;
        public static string ErrorMessage { get; set; }

        public static bool IsNotificationClicked { get; set; }
        public static bool IsNotifyFound { get; set; }
        public static string NotificationMsgId { get; set; }
        public static int NotificationCategoryId { get; set; }
        public static int NotificationCommunicationId { get; set; }

        /// <summary>
        /// Starts as an empty list, so the lookups below find nothing rather than fail; if it is
        /// set to null, the ?. in the lookups still yields null and the fallbacks apply.
        /// </summary>
        public static List<eCommunicationCategory> CommunicationCategoryList { get; set; } = new List<eCommunicationCategory>();
        public static int CategoryId { get; set; }
        public static int CategoryNo { get; set; }
        public static string CategoryTitle { get; set; } = "";
        public static int CommunicationId { get; set; }
        public static DateTime CommDate { get; set; }
        public static string CommTitle { get; set; }
        public static bool IsTwoWayCommunication { get; set; }
        public static bool IsAdminResults { get; set; }
        public static bool NotApprove { get; set; }
        public static string NoSignInPage { get; set; }

        public static string SelClsIds { get; set; }
        public static string SelClsNames { get; set; }
        public static string SelStudents { get; set; }
        public static bool SpecificStudents { get; set; }
        public static int SelCampusId { get; set; }
        public static string SelCommCategory { get; set; }
        public static int SelCommCategoryId { get; set; }
        public static AttendanceBO SelAttRecord { get; set; }
        public static ClassIds SelExamClassRecord { get; set; }
        public static exam_schedule_master SelExamSchRecord { get; set; }
        public static PhotoTypes SelPhotoTypeRecord { get; set; }
        public static StudentReport SelStudentRecord { get; set; }
        public static StudentReport SelStudentResultRecord { get; set; }
        /// <summary>
        /// AbsentList and PhotosHWList start empty, unlike PaidDetailsList, StudentDuesList,
        /// AboutUsList and UploadContacts, which start null.
        /// </summary>
        public static List<AbsentsBO> AbsentList { get; set; } = new List<AbsentsBO>();
        public static List<FeeDuesBO> PaidDetailsList { get; set; }
        public static ObservableCollection<FeeDuesBO_New> StudentDuesList { get; set; }
        public static List<AboutUsModelWeb> AboutUsList { get; set; }
        public static AboutUsModel aboutUs { get; set; }
        public static LeaveDetails LeaveRequest { get; set; }

        public static string TextMessage { get; set; }
        public static string PreviewImage { get; set; }
        public static string PdfUrl { get; set; }
        public static bool PhotosHomeWork { get; set; }
        public static bool PhotoTypeSaved { get; set; }
        public static List<PhotoGallery> PhotosHWList { get; set; } = new List<PhotoGallery>();
        public static eCommunications_Trans VideoRecord { get; set; }
        public static string YoutubeServerUrl { get; set; } = "";

        public static bool IsLiveSave { get; set; }
        public static int LiveChannelId { get; set; }
        public static string LiveClassId { get; set; }
        public static int LiveClassScheduleId { get; set; }
        public static string LiveClassUrl { get; set; }

        public static string GPS_Device_Id { get; set; }
        public static string PaymentTransId { get; set; }
        public static string GooglePayUPI_Id { get; set; }
        public static string GooglePayUPI_Name { get; set; }
        public static string PhonePeUPI_Id { get; set; }
        public static string PhonePeUPI_Name { get; set; }

        public static List<Contact_Mob> UploadContacts { get; set; }
        public static string SaveContactCategory { get; set; }
        public static string ExcelFileName { get; set; }
        public static string ExcelMobiles { get; set; }
        public static int ExcelMobileCount { get; set; }
        public static int ExcelEmailCount { get; set; }

        /// <summary>
        /// Returns the first category whose type_Id equals the number, so with duplicates the
        /// earliest entry wins; null when the list is null or nothing matches.
        /// </summary>
        static eCommunicationCategory CategoryByNo(int categoryNo) =>
            CommunicationCategoryList?.FirstOrDefault(c => c.type_Id == categoryNo);

        /// <summary>
        /// Same search on category_Id: first match wins, null when the list is null or there is no
        /// match.
        /// </summary>
        static eCommunicationCategory CategoryById(int categoryId) =>
            CommunicationCategoryList?.FirstOrDefault(c => c.category_Id == categoryId);

        /// <summary>
        /// Maps a category number to its id; with an entry {type_Id 3, category_Id 12},
        /// GetCategoryId(3) gives 12 and GetCategoryId(4) gives 0.
        /// </summary>
        public static int GetCategoryId(int categoryNo) => CategoryByNo(categoryNo)?.category_Id ?? 0;

        /// <summary>
        /// A matching entry whose category is null also falls back to defaultTitle, because ??
        /// tests the property value, not only the lookup.
        /// </summary>
        public static string GetCategoryTitle(int categoryNo, string defaultTitle) => CategoryByNo(categoryNo)?.category ?? defaultTitle;

        public static string GetCategoryDescription(int categoryNo, string defaultDescription) => CategoryByNo(categoryNo)?.description ?? defaultDescription;

        /// <summary>
        /// Reverse mapping from id to category number, giving 0 for an unknown id.
        /// </summary>
        public static int GetCategoryNo_By_Id(int categoryId) => CategoryById(categoryId)?.type_Id ?? 0;

        /// <summary>
        /// Gives an empty string both for an unknown id and for a match whose category is null.
        /// </summary>
        public static string GetCategoryTitle_By_Id(int categoryId) => CategoryById(categoryId)?.category ?? "";

        /// <summary>
        /// Base64-decodes the text and reads the bytes as UTF-8, with no further transform; invalid
        /// Base64 throws FormatException and null throws ArgumentNullException.
        /// </summary>
        public static string DecryptString(string cipherText) => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(cipherText));

        /// <summary>
        /// True only when the id maps to the number of the Messages category type; an unknown id
        /// maps to 0 first, so the result then depends on whether Messages has the value 0.
        /// </summary>
        public static bool GetCategoryTwoWayComm(int categoryId) => GetCategoryNo_By_Id(categoryId) == (int)UserRights.CategoryType.Messages;
    }
}
