/*
 * Wraps an IRestService given at construction and exposes its calls to the app one for one. Every
 * member but SaveStudentPhotoAsync is an expression-bodied forwarder that passes its arguments in
 * the same order to the same-named service method and hands back that method's Task unawaited, so
 * errors surface where callers await. SaveStudentPhotoAsync instead awaits and re-wraps its
 * result. The manager keeps no state beyond the service reference and does no caching, validation
 * or retry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TeachersApp.Models;
using TeachersApp.Models.About;

namespace TeachersApp
{
    public class TodoItemManager
    {
        /// <summary>
        /// Assigned only in the constructor; nothing else in the class changes it.
        /// </summary>
        IRestService restService;

        /// <summary>
        /// The service is stored without a null check, so a null one makes every later call throw
        /// NullReferenceException at the call itself rather than inside a task.
        /// </summary>
        public TodoItemManager(IRestService service)
        {
            restService = service;
        }

        /// <summary>
        /// Takes no arguments, so the returned User depends only on the service.
        /// </summary>
        public Task<User> IsLoginAsync() => restService.IsLoginAsync();

        /// <summary>
        /// Passes only the school id and returns the service's bool unchanged.
        /// </summary>
        public Task<bool> GetIsOTPAsync(int schoolId) => restService.GetIsOTPAsync(schoolId);

        /// <summary>
        /// User name, password and campus go through as plain strings in this order; the string
        /// returned is whatever the service gives.
        /// </summary>
        public Task<string> GetLoginFailStatusAsync(int schoolId, string UserName, string Password, string Campus) => restService.GetLoginFailStatusAsync(schoolId, UserName, Password, Campus);

        /// <summary>
        /// Returns the branch list for one school id.
        /// </summary>
        public Task<List<BranchBO>> GetBranchListAsync(int schoolId) => restService.GetBranchListAsync(schoolId);

        /// <summary>
        /// Remarks is passed as a free string alongside the school id.
        /// </summary>
        public Task<List<AboutUsModelWeb>> GetAboutUsListAsync(int SchoolId, string Remarks) => restService.GetAboutUsListAsync(SchoolId, Remarks);

        /// <summary>
        /// This and the next two share one parameter list, with dates as strings whose format the
        /// caller chooses, and one FeePaidDuesBO result; they differ only in which service method
        /// they reach.
        /// </summary>
        public Task<FeePaidDuesBO> GetManagementFeeCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId) => restService.GetManagementFeeCollListAsync(FromDate, ToDate, StudentId, SchoolId);

        public Task<FeePaidDuesBO> GetManagementFeeDueListAsync(string FromDate, string ToDate, int StudentId, int SchoolId) => restService.GetManagementFeeDueListAsync(FromDate, ToDate, StudentId, SchoolId);

        public Task<FeePaidDuesBO> GetManagementStoreCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId) => restService.GetManagementStoreCollListAsync(FromDate, ToDate, StudentId, SchoolId);

        /// <summary>
        /// Keyed by EmpId, unlike GetStudentLeavesAsync, which is keyed by StudentId; both return
        /// apply_leave lists.
        /// </summary>
        public Task<List<apply_leave>> GetLeaveRequestsAsync(int SchoolId, int EmpId, int CategoryId) => restService.GetLeaveRequestsAsync(SchoolId, EmpId, CategoryId);

        public Task<List<apply_leave>> GetStudentLeavesAsync(int SchoolId, int StudentId, int CategoryId) => restService.GetStudentLeavesAsync(SchoolId, StudentId, CategoryId);

        /// <summary>
        /// StudentId comes before SchoolId here, the reverse of most members.
        /// </summary>
        public Task<List<GPS_Devices>> GetGPSDeviceListAsync(int StudentId, int SchoolId, string OtherInfo) => restService.GetGPSDeviceListAsync(StudentId, SchoolId, OtherInfo);

        /// <summary>
        /// IsApprove is a string, not a bool, so the accepted values are set by the service.
        /// </summary>
        public Task<string> LeaveApproveAsync(int SchoolId, int StudentId, int LeaveId, string Reason, string IsApprove) => restService.LeaveApproveAsync(SchoolId, StudentId, LeaveId, Reason, IsApprove);

        /// <summary>
        /// Message_Id travels as a string even though most ids here are ints.
        /// </summary>
        public Task<string> GetNotificationInfoAsync(int SchoolId, string Message_Id) => restService.GetNotificationInfoAsync(SchoolId, Message_Id);

        /// <summary>
        /// Returns a string rather than a typed list; PageType is passed through as given.
        /// </summary>
        public Task<string> GetBookListAsync(int SchoolId, string PageType) => restService.GetBookListAsync(SchoolId, PageType);

        /// <summary>
        /// Takes eight positional values; the five adjacent strings can be swapped without a
        /// compiler error, so order must match the service exactly.
        /// </summary>
        public Task<string> OnlinePaymentUpdateAsync(int SchoolId, int StudentId, int PaymentId, string TransactionNo, string TransactionStatus, string TransactionRef, string TransactionId, string ResponseCode) => restService.OnlinePaymentUpdateAsync(SchoolId, StudentId, PaymentId, TransactionNo, TransactionStatus, TransactionRef, TransactionId, ResponseCode);

        /// <summary>
        /// This and GetSubjectsAsync take the same seven ints in the same order, and a swapped int
        /// is not caught at compile time.
        /// </summary>
        public Task<List<ExamSchedule>> GetExamScheduleAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId) => restService.GetExamScheduleAsync(SchoolId, CampusId, StudentId, CourseCategoryId, SessionId, ClassId, LFourId);

        public Task<List<e_subject_group>> GetSubjectsAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId) => restService.GetSubjectsAsync(SchoolId, CampusId, StudentId, CourseCategoryId, SessionId, ClassId, LFourId);

        /// <summary>
        /// SchoolId comes last here, after StudentId.
        /// </summary>
        public Task<List<MarksBO>> GetMarksListNewAsync(int CampusId, int SessionId, int ClassId, int StudentId, int SchoolId) => restService.GetMarksListNewAsync(CampusId, SessionId, ClassId, StudentId, SchoolId);

        /// <summary>
        /// Eleven arguments, of which only ExamName is a string; the report comes back as a string.
        /// </summary>
        public Task<string> GetProgressReportAsync(int SchoolId, int StudentId, int SessionId, int CampusId, int CoursecategoryId, int ClassId, int LFourId, int TemplateId, int TermId, int ExamId, string ExamName) => restService.GetProgressReportAsync(SchoolId, StudentId, SessionId, CampusId, CoursecategoryId, ClassId, LFourId, TemplateId, TermId, ExamId, ExamName);

        /// <summary>
        /// Shares its signature with GetDeviceOTPAsync; GetDeviceIdDeleteAsync takes the same
        /// values minus DeviceInfo.
        /// </summary>
        public Task<string> GetDeviceIdNewAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo) => restService.GetDeviceIdNewAsync(SchoolId, StudentId, DeviceId, DevicePlatform, DeviceInfo);

        public Task<string> GetDeviceOTPAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo) => restService.GetDeviceOTPAsync(SchoolId, StudentId, DeviceId, DevicePlatform, DeviceInfo);

        public Task<string> GetDeviceIdDeleteAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform) => restService.GetDeviceIdDeleteAsync(SchoolId, StudentId, DeviceId, DevicePlatform);

        /// <summary>
        /// Same signature as the staff variant below; only the service method differs.
        /// </summary>
        public Task<string> GetGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId) => restService.GetGPSDeviceLogAsync(SchoolId, StudentId, CampusId, GPSId);

        public Task<string> GetStaffGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId) => restService.GetStaffGPSDeviceLogAsync(SchoolId, StudentId, CampusId, GPSId);

        /// <summary>
        /// GPSId is a string, unlike the int ids around it.
        /// </summary>
        public Task<string> GetBuses_StaffAsync(int SchoolId, int StudentId, string GPSId) => restService.GetBuses_StaffAsync(SchoolId, StudentId, GPSId);

        /// <summary>
        /// Takes no arguments; the URL string comes entirely from the service.
        /// </summary>
        public Task<string> GetLearnYoutubeUrlAsync() => restService.GetLearnYoutubeUrlAsync();

        /// <summary>
        /// AdmissionNo, Pwd and campusInfo are adjacent strings passed through unchanged.
        /// </summary>
        public Task<string> GetGPSDeviceIdNewAsync(int SchoolId, int StudentId, int CampusId, string AdmissionNo, string Pwd, string campusInfo) => restService.GetGPSDeviceIdNewAsync(SchoolId, StudentId, CampusId, AdmissionNo, Pwd, campusInfo);

        /// <summary>
        /// OldPassword precedes NewPassword; swapping them is not caught by the compiler.
        /// </summary>
        public Task<string> GetStudentPasswordAsync(int SchoolId, int StudentId, int CampusId, string OldPassword, string NewPassword) => restService.GetStudentPasswordAsync(SchoolId, StudentId, CampusId, OldPassword, NewPassword);

        /// <summary>
        /// Returns ClassIds rows for a class, campus and session.
        /// </summary>
        public Task<List<ClassIds>> GetClassSectionAsync(int SchoolId, int ClassId, int CampusId, int SessionId) => restService.GetClassSectionAsync(SchoolId, ClassId, CampusId, SessionId);

        /// <summary>
        /// Returns message categories for one school.
        /// </summary>
        public Task<List<eCommunicationCategory>> GetMessageCategoryListAsync(int SchoolId) => restService.GetMessageCategoryListAsync(SchoolId);

        /// <summary>
        /// Returns eCommunications items filtered by six int ids.
        /// </summary>
        public Task<List<eCommunications>> GetLearnListAsync(int SchoolId, int StudentId, int CategoryId, int CampusId, int ClassId, int SubjectId) => restService.GetLearnListAsync(SchoolId, StudentId, CategoryId, CampusId, ClassId, SubjectId);

        /// <summary>
        /// Returns FeeFirms items, with Remarks passed as a free string.
        /// </summary>
        public Task<List<FeeFirms>> GetOnlineUPIAsync(int SchoolId, int StudentId, string Remarks) => restService.GetOnlineUPIAsync(SchoolId, StudentId, Remarks);

        /// <summary>
        /// GetMessageList4Async takes the same values plus a trailing CommunicationId.
        /// </summary>
        public Task<List<eCommunications>> GetMessageList3Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate) => restService.GetMessageList3Async(SchoolId, StudentId, CategoryId, CommDate);

        public Task<List<eCommunications>> GetMessageList4Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId) => restService.GetMessageList4Async(SchoolId, StudentId, CategoryId, CommDate, CommunicationId);

        /// <summary>
        /// Returns StudentReport rows even though the method lists staff.
        /// </summary>
        public Task<List<StudentReport>> GetStaffListAsync(int SchoolId, int SessionId, int CampusId, int ClassId, int SectionId) => restService.GetStaffListAsync(SchoolId, SessionId, CampusId, ClassId, SectionId);

        /// <summary>
        /// status is the only string and comes last.
        /// </summary>
        public Task<List<eCommunications>> GetLiveScheduleListAsync(int SchoolId, int StudentId, int CategoryId, int CampusId, int ClassId, int SectionId, string status) => restService.GetLiveScheduleListAsync(SchoolId, StudentId, CategoryId, CampusId, ClassId, SectionId, status);

        /// <summary>
        /// Start and stop share one signature and both return an int from the service.
        /// </summary>
        public Task<int> LiveClassStartAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode) => restService.LiveClassStartAsync(SchoolId, EmpId, CampusId, Schedule_Id, ChannelId, ChannelCode);

        /// <summary>
        /// GetLiveScheduleEditAsync repeats these nine values and adds ScheduleId last.
        /// </summary>
        public Task<int> LiveScheduleSaveAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks) => restService.LiveScheduleSaveAsync(SchoolId, EmpId, CampusId, ClassId, ScheduleFrom, ScheduleTo, Subject, LiveType, Remarks);

        public Task<int> LiveScheduleEditAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks, int ScheduleId) => restService.LiveScheduleEditAsync(SchoolId, EmpId, CampusId, ClassId, ScheduleFrom, ScheduleTo, Subject, LiveType, Remarks, ScheduleId);

        public Task<int> LiveClassStopAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode) => restService.LiveClassStopAsync(SchoolId, EmpId, CampusId, Schedule_Id, ChannelId, ChannelCode);

        /// <summary>
        /// The student-side start takes ClassId and LFourId where the staff start takes ChannelId.
        /// </summary>
        public Task<int> LiveScheduleStudentStartAsync(int SchoolId, int StudentId, int CampusId, int schedule_Id, int ClassId, int LFourId, string channelCode) => restService.LiveScheduleStudentStartAsync(SchoolId, StudentId, CampusId, schedule_Id, ClassId, LFourId, channelCode);

        /// <summary>
        /// Channels come back as ClassIds rows.
        /// </summary>
        public Task<List<ClassIds>> GetChannelListAsync(int SchoolId, int EmpId, int CampusId) => restService.GetChannelListAsync(SchoolId, EmpId, CampusId);

        /// <summary>
        /// Same parameters as GetMessageList4Async, reaching a different service method.
        /// </summary>
        public Task<List<eCommunications>> GetHomeWorkSubmitListAsync(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId) => restService.GetHomeWorkSubmitListAsync(SchoolId, StudentId, CategoryId, CommDate, CommunicationId);

        /// <summary>
        /// The not-approved variant takes the same values plus ClassIds as one string.
        /// </summary>
        public Task<List<eCommunicationView>> GetSentListAsync(int SchoolId, int EmpId, int CategoryId) => restService.GetSentListAsync(SchoolId, EmpId, CategoryId);

        public Task<List<eCommunicationView>> GetSentListNotApproveAsync(int SchoolId, int EmpId, int CategoryId, string ClassIds) => restService.GetSentListNotApproveAsync(SchoolId, EmpId, CategoryId, ClassIds);

        /// <summary>
        /// Status is passed as a string and the service's string reply is returned.
        /// </summary>
        public Task<string> eCommUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status) => restService.eCommUpdateStatusAsync(SchoolId, StudentId, CommunicationId, Status);

        /// <summary>
        /// Adds message_Id and comm_trans_id to the values eCommUpdateStatusAsync takes.
        /// </summary>
        public Task<string> LearnUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status, string message_Id, int comm_trans_id) => restService.LearnUpdateStatusAsync(SchoolId, StudentId, CommunicationId, Status, message_Id, comm_trans_id);

        /// <summary>
        /// Adds CategoryId between StudentId and CommunicationId, unlike eCommUpdateStatusAsync.
        /// </summary>
        public Task<string> eCommUpdateStatusTwoWayAsync(int SchoolId, int StudentId, int CategoryId, int CommunicationId, string Status) => restService.eCommUpdateStatusTwoWayAsync(SchoolId, StudentId, CategoryId, CommunicationId, Status);

        /// <summary>
        /// CommunicationIds carries several ids packed in one string, so one call covers many
        /// communications.
        /// </summary>
        public Task<string> eCommApproveAsync(int SchoolId, string CommunicationIds, string Status) => restService.eCommApproveAsync(SchoolId, CommunicationIds, Status);

        /// <summary>
        /// StudentId comes first here, before SchoolId.
        /// </summary>
        public Task<List<AttendanceBO>> GetAttendanceListAsync(int StudentId, int SchoolId, int SessionId, int CampusId, int ClassId, int LFourId) => restService.GetAttendanceListAsync(StudentId, SchoolId, SessionId, CampusId, ClassId, LFourId);

        /// <summary>
        /// This and GetTimeTableListAsync take studentId first and classId, level4Id before
        /// campusId and sessionId.
        /// </summary>
        public Task<List<SchoolCalendarBO>> GetSchoolCalendarListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId) => restService.GetSchoolCalendarListAsync(studentId, schoolId, classId, level4Id, campusId, sessionId);

        public Task<List<TimeTableBO>> GetTimeTableListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId) => restService.GetTimeTableListAsync(studentId, schoolId, classId, level4Id, campusId, sessionId);

        /// <summary>
        /// The New variant takes the same two ids but returns FeePaidDuesBO_New instead.
        /// </summary>
        public Task<FeePaidDuesBO> GetFeePaidDuesAsync(int StudentId, int SchoolId) => restService.GetFeePaidDuesAsync(StudentId, SchoolId);

        public Task<FeePaidDuesBO_New> GetFeePaidDuesNewAsync(int StudentId, int SchoolId) => restService.GetFeePaidDuesNewAsync(StudentId, SchoolId);

        /// <summary>
        /// This and the following Save members each send one model and return the model type the
        /// service gives back.
        /// </summary>
        public Task<eCommunications> SaveeCommunicationAsync(eCommunications order) => restService.SaveeCommunicationAsync(order);

        public Task<eCommunications> SaveeCommunicationStudentAsync(eCommunications order) => restService.SaveeCommunicationStudentAsync(order);

        public Task<eCommunications> SaveeCommunicationStatusAsync(eCommunications order) => restService.SaveeCommunicationStatusAsync(order);

        public Task<apply_leave> SaveApplyLeaveAsync(apply_leave order) => restService.SaveApplyLeaveAsync(order);

        public Task<online_payment> SaveOnlinePayAsync(online_payment order) => restService.SaveOnlinePayAsync(order);

        public Task<Alumni> SaveApplyAlumniAsync(Alumni order) => restService.SaveApplyAlumniAsync(order);

        public Task<InviteFriend> SaveInviteFriendAsync(InviteFriend order) => restService.SaveInviteFriendAsync(order);

        public Task<ApplyAdm> SaveApplyAdmissionAsync(ApplyAdm order) => restService.SaveApplyAdmissionAsync(order);

        public Task<GPS_Devices> SaveVehicleStatusAsync(GPS_Devices order) => restService.SaveVehicleStatusAsync(order);

        /// <summary>
        /// Returns the communication rows for one id; GetCommStudentsListAsync takes the same pair
        /// and returns eCommunicationView rows.
        /// </summary>
        public Task<List<eCommunications>> GetCommunicationListAsync(int SchoolId, int CommunicationId) => restService.GetCommunicationListAsync(SchoolId, CommunicationId);

        public Task<List<eCommunicationView>> GetCommStudentsListAsync(int SchoolId, int CommunicationId) => restService.GetCommStudentsListAsync(SchoolId, CommunicationId);

        /// <summary>
        /// Comm_Trans_Id narrows the delete below a whole communication.
        /// </summary>
        public Task<string> eCommDeleteAsync(int SchoolId, int CommunicationId, int Comm_Trans_Id) => restService.eCommDeleteAsync(SchoolId, CommunicationId, Comm_Trans_Id);

        /// <summary>
        /// attendanceDate is a DateTime here, while the result rows are StudentBO.
        /// </summary>
        public Task<List<StudentBO>> GetAttStudentListAsync(int schoolId, DateTime attendanceDate, int classId, int level4Id, int campusId, int sessionId) => restService.GetAttStudentListAsync(schoolId, attendanceDate, classId, level4Id, campusId, sessionId);

        /// <summary>
        /// Sends the whole Attendance_Data object and returns the service's copy.
        /// </summary>
        public Task<Attendance_Data> SaveAttendanceAsync(Attendance_Data order) => restService.SaveAttendanceAsync(order);

        /// <summary>
        /// The Vimeo video id is forwarded as a string.
        /// </summary>
        public Task<Vimeo> GetVimeoAsync(String VideoId) => restService.GetVimeoAsync(VideoId);

        /// <summary>
        /// Takes only the employee id.
        /// </summary>
        public Task<List<SenderIDs>> GetSenderIdsAsync(int Emp_ID) => restService.GetSenderIdsAsync(Emp_ID);

        /// <summary>
        /// SchoolId comes last, after CampusId.
        /// </summary>
        public Task<List<ClassIds>> GetExamClassesAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int SchoolId) => restService.GetExamClassesAsync(ExamScheduleId, EmpId, TermId, CampusId, SchoolId);

        /// <summary>
        /// This and the section variant share one signature and differ only in the service method.
        /// </summary>
        public Task<List<ClassIds>> GetHomeWorkClassAsync(int SchoolId, int EmpId, int CampusId) => restService.GetHomeWorkClassAsync(SchoolId, EmpId, CampusId);

        public Task<List<ClassIds>> GetHomeWorkClassSectionAsync(int SchoolId, int EmpId, int CampusId) => restService.GetHomeWorkClassSectionAsync(SchoolId, EmpId, CampusId);

        /// <summary>
        /// Twelve arguments, most of them strings; GetHomeWorkStudentsByCommIdAsync takes the same
        /// list plus CommunicationId.
        /// </summary>
        public Task<List<StudentReport>> GetHomeWorkStudentsFastAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy) => restService.GetHomeWorkStudentsFastAsync(SchoolId, SessionId, CampusId, AdmissionType, Gender, IsDayScholar, IsResidential, IsTransport, AdmTypes, ClassIds, LFourId, OrderBy);

        public Task<List<StudentReport>> GetHomeWorkStudentsByCommIdAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy, int CommunicationId) => restService.GetHomeWorkStudentsByCommIdAsync(SchoolId, SessionId, CampusId, AdmissionType, Gender, IsDayScholar, IsResidential, IsTransport, AdmTypes, ClassIds, LFourId, OrderBy, CommunicationId);

        /// <summary>
        /// Returns StudentReport rows for one student and communication.
        /// </summary>
        public Task<List<StudentReport>> GetLearnViewsByStudentIdAsync(int SchoolId, int StudentId, int CommunicationId) => restService.GetLearnViewsByStudentIdAsync(SchoolId, StudentId, CommunicationId);

        /// <summary>
        /// Takes no SchoolId, only the employee and campus.
        /// </summary>
        public Task<List<z_from_school>> GetHomeWorkSentListAsync(int EmpId, int CampusId) => restService.GetHomeWorkSentListAsync(EmpId, CampusId);

        /// <summary>
        /// Gallery calls use OrgId where other members use SchoolId.
        /// </summary>
        public Task<List<PhotoTypes>> GetPhotoTypesListAsync(int OrgId, int CampusId) => restService.GetPhotoTypesListAsync(OrgId, CampusId);

        public Task<PhotoTypes> SavePhotoTypesAsync(PhotoTypes order) => restService.SavePhotoTypesAsync(order);

        /// <summary>
        /// PhotoTypeId narrows the photo list to one category.
        /// </summary>
        public Task<List<PhotoGallery>> GetPhotosListAsync(int OrgId, int CampusId, int PhotoTypeId) => restService.GetPhotosListAsync(OrgId, CampusId, PhotoTypeId);

        public Task<PhotoGallery> SavePhotosAsync(PhotoGallery order) => restService.SavePhotosAsync(order);

        public Task<List<VideoGallery>> GetVideosListAsync(int OrgId, int CampusId) => restService.GetVideosListAsync(OrgId, CampusId);

        /// <summary>
        /// Returns the balance as a string.
        /// </summary>
        public Task<string> GetSMSBalanceAsync(int Agency_ID) => restService.GetSMSBalanceAsync(Agency_ID);

        /// <summary>
        /// Language and message are forwarded as given; the service returns the converted text.
        /// </summary>
        public Task<string> GetUnicodeSMSAsync(string language, string message) => restService.GetUnicodeSMSAsync(language, message);

        /// <summary>
        /// Date and time of scheduling travel as two separate DateTime values, scdt and sctime.
        /// </summary>
        public Task<string> SendSMSAsync(string type, string message, string senderID, DateTime scdt, DateTime sctime, string file, int Emp_ID, string mobilecol, string lang) => restService.SendSMSAsync(type, message, senderID, scdt, sctime, file, Emp_ID, mobilecol, lang);

        /// <summary>
        /// Categories here are per student as well as per school.
        /// </summary>
        public Task<List<eCommunicationCategory>> GetStudentCategoryListAsync(int SchoolId, int StudentId) => restService.GetStudentCategoryListAsync(SchoolId, StudentId);

        /// <summary>
        /// Same signature as GetMessageList3Async, reaching a different service method.
        /// </summary>
        public Task<List<eCommunications>> GetMessageList2Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate) => restService.GetMessageList2Async(SchoolId, StudentId, CategoryId, CommDate);

        /// <summary>
        /// The only async member: it awaits the service and copies just result into a new Response,
        /// so a null reply faults the returned task with NullReferenceException.
        /// </summary>
        public async Task<Response> SaveStudentPhotoAsync(StudentPhoto studentPhoto) => new Response { result = (await restService.SaveStudentPhotoAsync(studentPhoto)).result };

        /// <summary>
        /// attType is passed as a string after the date.
        /// </summary>
        public Task<List<AttendanceBO>> GetClassAttendanceListAsync(int schoolId, int sessionId, int campusId, int courseCategoryId, DateTime attendanceDate, string attType) => restService.GetClassAttendanceListAsync(schoolId, sessionId, campusId, courseCategoryId, attendanceDate, attType);

        /// <summary>
        /// Returns the exam master rows that feed the marks calls below.
        /// </summary>
        public Task<List<exam_schedule_master>> GetExamsMasterAsync(int CourseCategoryId, int CampusId, int SchoolId) => restService.GetExamsMasterAsync(CourseCategoryId, CampusId, SchoolId);

        /// <summary>
        /// MarksGiven is a string filter; SchoolId comes last.
        /// </summary>
        public Task<List<e_exam_marks_entry_status>> GetMarksStatusAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int ClassId, int Level4Id, string MarksGiven, int SchoolId) => restService.GetMarksStatusAsync(ExamScheduleId, EmpId, TermId, CampusId, ClassId, Level4Id, MarksGiven, SchoolId);

        /// <summary>
        /// Most of its ids match fields of e_exam_marks_entry_status, which GetMarksStatusAsync
        /// returns; SubGroupId, SubSubGroupId and SessionId have no counterpart there.
        /// </summary>
        public Task<List<e_StudentMarkEntry>> GetMarksStudentsAsync(int ExamScheduleId, int ClassId, int Level4Id, int GroupId, int SubGroupId, int SubSubGroupId, int CampusId, int TermId, int SessionId, int SchoolId) => restService.GetMarksStudentsAsync(ExamScheduleId, ClassId, Level4Id, GroupId, SubGroupId, SubSubGroupId, CampusId, TermId, SessionId, SchoolId);

        /// <summary>
        /// Sends the whole Marks_Data bundle and returns the service's copy.
        /// </summary>
        public Task<Marks_Data> SaveMarksAsync(Marks_Data order) => restService.SaveMarksAsync(order);

        /// <summary>
        /// Same signature as GetHomeWorkClassSectionAsync, reaching the approval method.
        /// </summary>
        public Task<List<ClassIds>> GetHomeWorkClassSectionApproveAsync(int SchoolId, int EmpId, int CampusId) => restService.GetHomeWorkClassSectionApproveAsync(SchoolId, EmpId, CampusId);

        /// <summary>
        /// RoomName is passed as a string alongside the int ScheduleId.
        /// </summary>
        public Task<List<StudentReport>> GetLiveStudentsAsync(int SchoolId, int CampusId, string OrderBy, string RoomName, int ScheduleId) => restService.GetLiveStudentsAsync(SchoolId, CampusId, OrderBy, RoomName, ScheduleId);
    }
}
