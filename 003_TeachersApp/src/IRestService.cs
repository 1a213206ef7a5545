/*
 * Declares the asynchronous calls the app uses to read and write school data. The calls cover
 * mail, login, fees, leave, GPS, exams, messages, live classes, attendance, marks, galleries, SMS
 * and order stock. Each member returns a Task, so callers await it and the implementing class
 * decides how the data is fetched or stored. Many calls scope their query by school, student or
 * employee, campus, session and class ids. Read calls return model objects or lists of them, save
 * calls take a model and return one of the same type, and many actions report back only a string
 * or an int.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TeachersApp.Models;
using TeachersApp.Models.About;

namespace TeachersApp
{
    /// <summary>
    /// Code that holds this interface depends only on these signatures, so an implementation can be
    /// swapped without changing callers.
    /// </summary>
    public interface IRestService
    {
        /// <summary>
        /// Takes no arguments, so whatever identifies the user has to come from the implementing
        /// object, not from the caller.
        /// </summary>
        Task<User> IsLoginAsync();

        /// <summary>
        /// The inbox and sent lists are scoped by one StudentId, and the single-mail calls below
        /// add a RefId or RegId to pick one message.
        /// </summary>
        Task<List<InboxBO>> GetInboxListAsync(int StudentId);

        /// <summary>
        /// This one-argument overload returns InboxBO items. The three-argument GetSentListAsync
        /// further down returns eCommunicationView items, and C# picks between them by argument
        /// count and types.
        /// </summary>
        Task<List<InboxBO>> GetSentListAsync(int StudentId);

        Task<InboxBO> GetInboxMailAsync(int StudentId, int RefId);

        /// <summary>
        /// Attachments come back as a list of InboxBO, the same type as the mail itself, through a
        /// separate call that takes the same two ids.
        /// </summary>
        Task<List<InboxBO>> GetInboxAttachmentsAsync(int StudentId, int RefId);

        Task<InboxBO> GetSentMailAsync(int StudentId, int RegId);

        Task<List<InboxBO>> GetSentAttachmentsAsync(int StudentId, int RegId);

        Task<bool> GetIsOTPAsync(int schoolId);

        /// <summary>
        /// Returns a string rather than a bool, so the caller gets status text for the login
        /// attempt and must interpret it. Campus is passed along with the user name and password.
        /// </summary>
        Task<string> GetLoginFailStatusAsync(int schoolId, string UserName, string Password, string Campus);

        Task<List<BranchBO>> GetBranchListAsync(int schoolId);

        Task<List<AboutUsModelWeb>> GetAboutUsListAsync(int SchoolId, string Remarks);

        /// <summary>
        /// The three management fee calls share one signature. FromDate and ToDate travel as
        /// strings, so the compiler does not check their format and it must match what the
        /// implementation expects.
        /// </summary>
        Task<FeePaidDuesBO> GetManagementFeeCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId);

        Task<FeePaidDuesBO> GetManagementFeeDueListAsync(string FromDate, string ToDate, int StudentId, int SchoolId);

        Task<FeePaidDuesBO> GetManagementStoreCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId);

        /// <summary>
        /// The two leave lists differ by key: requests are fetched by EmpId and a student's own
        /// leaves by StudentId, and both are narrowed by CategoryId.
        /// </summary>
        Task<List<apply_leave>> GetLeaveRequestsAsync(int SchoolId, int EmpId, int CategoryId);

        Task<List<apply_leave>> GetStudentLeavesAsync(int SchoolId, int StudentId, int CategoryId);

        Task<List<GPS_Devices>> GetGPSDeviceListAsync(int StudentId, int SchoolId, string OtherInfo);

        /// <summary>
        /// IsApprove is a string, not a bool, so its accepted values are set by the implementation,
        /// and Reason is passed for either outcome.
        /// </summary>
        Task<string> LeaveApproveAsync(int SchoolId, int StudentId, int LeaveId, string Reason, string IsApprove);

        Task<string> GetNotificationInfoAsync(int SchoolId, string Message_Id);

        Task<string> GetBookListAsync(int SchoolId, string PageType);

        /// <summary>
        /// Sends the transaction fields for PaymentId as plain strings, so status and response code
        /// are not type-checked here.
        /// </summary>
        Task<string> OnlinePaymentUpdateAsync(int SchoolId, int StudentId, int PaymentId, string TransactionNo, string TransactionStatus, string TransactionRef, string TransactionId, string ResponseCode);

        /// <summary>
        /// The exam schedule and subjects calls take the same seven ids, so one set of selections
        /// can feed both calls.
        /// </summary>
        Task<List<ExamSchedule>> GetExamScheduleAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId);

        Task<List<e_subject_group>> GetSubjectsAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId);

        Task<List<MarksBO>> GetMarksListAsync(int CampusId, int SessionId);

        Task<List<MarksBO>> GetMarksListNewAsync(int CampusId, int SessionId, int ClassId, int StudentId, int SchoolId);

        /// <summary>
        /// Needs the full class scope plus template, term and exam ids and an exam name to pick one
        /// report, and the report comes back as a string.
        /// </summary>
        Task<string> GetProgressReportAsync(int SchoolId, int StudentId, int SessionId, int CampusId, int CoursecategoryId, int ClassId, int LFourId, int TemplateId, int TermId, int ExamId, string ExamName);

        /// <summary>
        /// Device registration has four forms: the New and OTP variants add DeviceInfo, and the
        /// Delete variant takes the same four arguments as this one.
        /// </summary>
        Task<string> GetDeviceIdAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform);

        Task<string> GetDeviceIdNewAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo);

        Task<string> GetDeviceOTPAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo);

        Task<string> GetDeviceIdDeleteAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform);

        /// <summary>
        /// The student and staff GPS log calls share one signature, so swapping one for the other
        /// still compiles. Choose between them by name.
        /// </summary>
        Task<string> GetGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId);

        Task<string> GetStaffGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId);

        Task<string> GetBuses_StaffAsync(int SchoolId, int StudentId, string GPSId);

        Task<string> GetGPSDeviceIdAsync(int SchoolId, int StudentId, int CampusId);

        Task<string> GetLearnYoutubeUrlAsync();

        /// <summary>
        /// Unlike GetGPSDeviceIdAsync, this variant also passes an admission number, a password and
        /// campus text.
        /// </summary>
        Task<string> GetGPSDeviceIdNewAsync(int SchoolId, int StudentId, int CampusId, string AdmissionNo, string Pwd, string campusInfo);

        /// <summary>
        /// The old and new passwords go in one call, and the string result is the only outcome
        /// reported back.
        /// </summary>
        Task<string> GetStudentPasswordAsync(int SchoolId, int StudentId, int CampusId, string OldPassword, string NewPassword);

        Task<List<ClassIds>> GetClassSectionAsync(int SchoolId, int ClassId, int CampusId, int SessionId);

        Task<List<eCommunicationCategory>> GetMessageCategoryListAsync(int SchoolId);

        Task<List<eCommunicationCategory>> GetStudentCategoryListAsync(int SchoolId, int StudentId);

        Task<List<eCommunications>> GetMessageListAsync(int SchoolId, int StudentId, int CategoryId);

        Task<List<eCommunications>> GetLearnListAsync(int SchoolId, int StudentId, int CategoryId, int CampusId, int ClassId, int SubjectId);

        Task<List<FeeFirms>> GetOnlineUPIAsync(int SchoolId, int StudentId, string Remarks);

        /// <summary>
        /// The numbered message-list variants add a CommDate, and the fourth also adds a
        /// CommunicationId.
        /// </summary>
        Task<List<eCommunications>> GetMessageList2Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate);

        Task<List<eCommunications>> GetMessageList3Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate);

        Task<List<eCommunications>> GetMessageList4Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId);

        Task<List<StudentReport>> GetStaffListAsync(int SchoolId, int SessionId, int CampusId, int ClassId, int SectionId);

        Task<List<eCommunications>> GetLiveScheduleListAsync(int SchoolId, int StudentId, int CategoryId, int CampusId, int ClassId, int SectionId, string status);

        /// <summary>
        /// Start and stop take identical arguments and both return an int, so the same schedule and
        /// channel values can be passed to each.
        /// </summary>
        Task<int> LiveClassStartAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode);

        /// <summary>
        /// Edit takes every argument of save plus ScheduleId, which names the schedule to change.
        /// </summary>
        Task<int> LiveScheduleSaveAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks);

        Task<int> LiveScheduleEditAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks, int ScheduleId);

        Task<int> LiveClassStopAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode);

        Task<int> LiveScheduleStudentStartAsync(int SchoolId, int StudentId, int CampusId, int schedule_Id, int ClassId, int LFourId, string channelCode);

        Task<List<ClassIds>> GetChannelListAsync(int SchoolId, int EmpId, int CampusId);

        Task<List<StudentReport>> GetLiveStudentsAsync(int SchoolId, int CampusId, string OrderBy, string RoomName, int ScheduleId);

        Task<List<eCommunications>> GetHomeWorkSubmitListAsync(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId);

        /// <summary>
        /// This overload of the one-argument GetSentListAsync above is scoped by school, employee
        /// and category and returns eCommunicationView items.
        /// </summary>
        Task<List<eCommunicationView>> GetSentListAsync(int SchoolId, int EmpId, int CategoryId);

        /// <summary>
        /// ClassIds is a single string, so several classes have to be packed into it in a form the
        /// implementation reads. CommunicationIds in eCommApproveAsync works the same way.
        /// </summary>
        Task<List<eCommunicationView>> GetSentListNotApproveAsync(int SchoolId, int EmpId, int CategoryId, string ClassIds);

        Task<StudentPhoto> SaveStudentPhotoAsync(StudentPhoto order);

        Task<string> eCommUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status);

        Task<string> LearnUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status, string message_Id, int comm_trans_id);

        Task<string> eCommUpdateStatusTwoWayAsync(int SchoolId, int StudentId, int CategoryId, int CommunicationId, string Status);

        Task<string> eCommApproveAsync(int SchoolId, string CommunicationIds, string Status);

        Task<List<AttendanceBO>> GetAttendanceListAsync(int StudentId, int SchoolId, int SessionId, int CampusId, int ClassId, int LFourId);

        Task<List<SchoolCalendarBO>> GetSchoolCalendarListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId);

        Task<List<TimeTableBO>> GetTimeTableListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId);

        Task<List<FeeStructureBO>> GetFeeStructureListAsync(int StudentId, int SchoolId);

        Task<FeePaidDuesBO> GetFeePaidDuesAsync(int StudentId, int SchoolId);

        Task<FeePaidDuesBO_New> GetFeePaidDuesNewAsync(int StudentId, int SchoolId);

        /// <summary>
        /// Each Save call here takes a model and returns a Task of the same type, so callers can
        /// read back what the implementation sets on the returned object.
        /// </summary>
        Task<eCommunications> SaveeCommunicationAsync(eCommunications order);

        Task<eCommunications> SaveeCommunicationStudentAsync(eCommunications order);

        Task<eCommunications> SaveeCommunicationStatusAsync(eCommunications order);
        
        Task<apply_leave> SaveApplyLeaveAsync(apply_leave order);

        Task<online_payment> SaveOnlinePayAsync(online_payment order);

        Task<Alumni> SaveApplyAlumniAsync(Alumni order);

        Task<InviteFriend> SaveInviteFriendAsync(InviteFriend order);

        Task<Contact> SaveContactUsAsync(Contact order);

        Task<ApplyAdm> SaveApplyAdmissionAsync(ApplyAdm order);

        Task<GPS_Devices> SaveVehicleStatusAsync(GPS_Devices order);

        Task<List<eCommunications>> GetCommunicationListAsync(int SchoolId, int CommunicationId);

        Task<List<eCommunicationView>> GetCommStudentsListAsync(int SchoolId, int CommunicationId);

        Task<string> eCommDeleteAsync(int SchoolId, int CommunicationId, int Comm_Trans_Id);

        Task<List<AttendanceBO>> GetClassAttendanceListAsync(int schoolId, int sessionId, int campusId, int courseCategoryId, DateTime attendanceDate, string attType);

        Task<List<StudentBO>> GetAttStudentListAsync(int schoolId, DateTime attendanceDate, int classId, int level4Id, int campusId, int sessionId);

        /// <summary>
        /// Attendance can be sent two ways: as an Attn_Entry with a string result, or as
        /// Attendance_Data returned in kind. Marks below follow the same pattern with
        /// MarksInsertAsync and SaveMarksAsync.
        /// </summary>
        Task<string> Attendance_InsertAsync(Attn_Entry InsertRecord);

        Task<Attendance_Data> SaveAttendanceAsync(Attendance_Data order);

        Task<List<TodoItem>> RefreshDataAsync();

        /// <summary>
        /// isNewItem lets the caller say whether the item is new, since the item is passed the same
        /// way in both cases.
        /// </summary>
        Task SaveTodoItemAsync(TodoItem item, bool isNewItem);

        Task DeleteTodoItemAsync(int id);

        Task<string> SaveOrderAsync(OrderMast order);

        Task<List<OrderItem>> GetOrderItemsAsync(int Trans_Id);

        Task<List<Orders>> GetOrdersAsync(int Agent_ID);

        /// <summary>
        /// Returns an int rather than a bool, and the implementation decides what the number means.
        /// </summary>
        Task<int> DeleteOrderAsync(int Trans_Id);

        Task<List<SMS_Campaign>> GetSMS_CampaignAsync(int Emp_ID);

        Task<List<SMS_Campaign>> GetSMS_CampaignSentAsync(int Emp_ID);

        Task<List<SMS_Campaign>> GetSMS_CampaignMobilesAsync(int CampaignID);

        Task<Vimeo> GetVimeoAsync(String VideoId);

        Task<List<SenderIDs>> GetSenderIdsAsync(int Emp_ID);

        Task<List<Country>> GetCountriesAsync(int Agency_ID);

        Task<List<ContactCategories>> GetContactCategoriesAsync(int Emp_ID);

        Task<List<exam_schedule_master>> GetExamsCategoriesAsync(int CourseCategoryId, int CampusId, int SchoolId);

        Task<List<exam_schedule_master>> GetExamsMasterAsync(int CourseCategoryId, int CampusId, int SchoolId);

        Task<List<e_Term_Master>> GetTermsAsync(int CourseCategoryId, int SessionId, int SchoolId);

        Task<List<ClassIds>> GetExamClassesAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int SchoolId);

        Task<List<e_exam_marks_entry_status>> GetMarksStatusAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int ClassId, int Level4Id, string MarksGiven, int SchoolId);

        Task<List<e_Grade_structure>> GetGradesAsync(int GradeId);

        Task<List<e_StudentMarkEntry>> GetMarksStudentsAsync(int ExamScheduleId, int ClassId, int Level4Id, int GroupId, int SubGroupId, int SubSubGroupId, int CampusId, int TermId, int SessionId, int SchoolId);

        Task<string> MarksInsertAsync(e_exam_marks_entry_status InsertRecord, string Stu_Ids, string Presents, string Marks);

        Task<Marks_Data> SaveMarksAsync(Marks_Data order);

        Task<List<ClassIds>> GetHomeWorkClassAsync(int SchoolId, int EmpId, int CampusId);

        Task<List<ClassIds>> GetHomeWorkClassSectionAsync(int SchoolId, int EmpId, int CampusId);

        Task<List<ClassIds>> GetHomeWorkClassSectionApproveAsync(int SchoolId, int EmpId, int CampusId);

        /// <summary>
        /// The three home work student queries take the same twelve filters. The Fast query returns
        /// StudentReport instead of AdmissionReport, and the ByCommId query adds a CommunicationId.
        /// </summary>
        Task<List<AdmissionReport>> GetHomeWorkStudentsAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy);

        Task<List<StudentReport>> GetHomeWorkStudentsFastAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy);

        Task<List<StudentReport>> GetHomeWorkStudentsByCommIdAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy, int CommunicationId);

        Task<List<StudentReport>> GetLearnViewsByStudentIdAsync(int SchoolId, int StudentId, int CommunicationId);

        Task<Communications> SaveHomeWorkAsync(Communications order);

        Task<List<z_from_school>> GetHomeWorkSentListAsync(int EmpId, int CampusId);

        Task<List<PhotoTypes>> GetPhotoTypesListAsync(int OrgId, int CampusId);

        Task<PhotoTypes> SavePhotoTypesAsync(PhotoTypes order);

        Task<List<PhotoGallery>> GetPhotosListAsync(int OrgId, int CampusId, int PhotoTypeId);

        Task<PhotoGallery> SavePhotosAsync(PhotoGallery order);

        Task<List<VideoGallery>> GetVideosListAsync(int OrgId, int CampusId);

        Task<VideoGallery> SaveVideosAsync(VideoGallery order);

        Task<Settings> GetSettingsAsync(int Agency_ID);

        Task<string> SaveSettingsAsync(Settings order);

        Task<string> GetExcelCountAsync(int Agency_ID, string ExcelFile);

        Task<string> GetExcelContentAsync(int Agency_ID, string ExcelFile);

        Task<string> GetSMSBalanceAsync(int Agency_ID);

        Task<string> GetVoiceBalanceAsync(int Agency_ID);

        Task<string> GetUnicodeSMSAsync(string language, string message);

        /// <summary>
        /// Takes the same twelve filters as the home work student queries but returns a string
        /// instead of a list of students.
        /// </summary>
        Task<string> GetContactCountAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy);

        /// <summary>
        /// SendVoiceAsync below takes the same arguments except lang, and both report back a
        /// string.
        /// </summary>
        Task<string> SendSMSAsync(string type, string message, string senderID, DateTime scdt, DateTime sctime, string file, int Emp_ID, string mobilecol, string lang);

        Task<string> DeleteOutBoxSMSAsync(int CampaignId);

        Task<string> SendVoiceAsync(string type, string message, string senderID, DateTime scdt, DateTime sctime, string file, int Emp_ID, string mobilecol);

        Task<FileMast> SaveExcelAsync(FileMast order);

        Task<FileMast> SaveVoiceAsync(FileMast order);

        /// <summary>
        /// The ATM closing stock calls mirror the order calls above one for one: items by Trans_Id,
        /// list by Agent_ID, delete returning an int, and save taking an OrderMast and returning a
        /// string.
        /// </summary>
        Task<List<OrderItem>> GetATMClosingStockItemsAsync(int Trans_Id);

        Task<List<Orders>> GetATMClosingStocksAsync(int Agent_ID);

        Task<int> DeleteATMClosingStockAsync(int Trans_Id);

        Task<string> SaveATMClosingStockAsync(OrderMast order);

        Task<AgentDues> GetAgentDuesAsync(int Agent_ID);

        /// <summary>
        /// Groups and items are both looked up by a rate id, though the parameter is spelled
        /// Rate_Id here and Rate_ID below.
        /// </summary>
        Task<List<Product_Group>> GetItemGroupsAsync(int Rate_Id);

        Task<List<Product_Item>> GetItemsAsync(int Rate_ID);
    }
}
