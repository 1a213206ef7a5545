/*
 * Holds one user's profile, school identifiers and a set of boolean switches as a sqlite-net row
 * keyed by StudentId. Agency, employee and student details sit side by side in the same record,
 * and the class stores them without checking or linking them. Every Is* flag defaults to false, so
 * a newly built User has all of them off until something sets them.
 */
using SQLite;

namespace TeachersApp
{
    public class User
    {
        public int Agency_ID { get; set; }
        public string Agency_Name { get; set; }
        public string Agency_Code { get; set; }
        public string Address { get; set; }
        public string AlternateContacts { get; set; }
        public string Categories { get; set; }
        public string Category_ids { get; set; }
        public string Device_Type { get; set; }
        public string Emp_code { get; set; }
        public int Emp_ID { get; set; }
        public string MobileNumber { get; set; }
        public string Status { get; set; }
        public string Password { get; set; }
        public string ACode { get; set; }
        public string ECode { get; set; }
        public string BackgroundGradientStart { get; set; }
        public string BackgroundGradientEnd { get; set; }
        /// <summary>
        /// SchoolId, SessionId, CampusId and ClassId are plain integers with no foreign-key
        /// attributes, so their links to other records are not enforced here.
        /// </summary>
        public int SchoolId { get; set; }
        /// <summary>
        /// StudentId is the primary key, so a table holds at most one row per StudentId. An unset
        /// value stays 0, and a second unset row conflicts with it.
        /// </summary>
        [PrimaryKey]
        public int StudentId { get; set; }
        public int SessionId { get; set; }
        public int CampusId { get; set; }
        public int ClassId { get; set; }
        public int LFourId { get; set; }
        public int CourseCategoryId { get; set; }
        public string AdmissionNo { get; set; }
        public string StudentName { get; set; }
        public string Gender { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
        /// <summary>
        /// DOB, MobileNo and PinCode are strings, so no date, digit or length rule applies to them
        /// in this class.
        /// </summary>
        public string DOB { get; set; }
        public string MobileNo { get; set; }
        public string Session { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string HNo { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PinCode { get; set; }
        public string PhotoPath { get; set; }
        /// <summary>
        /// The Is* booleans from here to the end are independent switches; for example, setting
        /// IsStudent does not clear IsTeacher or IsAdmin.
        /// </summary>
        public bool IsProfile { get; set; }
        public bool IsAttendance { get; set; }
        public bool IsMarks { get; set; }
        public bool IsFee { get; set; }
        public bool IsPaid { get; set; }
        public bool IsDue { get; set; }
        public bool IsInbox { get; set; }
        public bool IsSent { get; set; }
        public bool IsCompose { get; set; }
        public bool IsChangePassword { get; set; }
        public bool IsPayOnline { get; set; }
        public bool IsBusTrack { get; set; }
        public bool IsPhotoGallery { get; set; }
        public bool IsVideoGallery { get; set; }
        public bool IsStudent { get; set; }
        public bool IsTeacher { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsCommunication { get; set; }
        public bool IsDairy { get; set; }
        public bool IsEvents { get; set; }
        public bool IsMessages { get; set; }
        public bool IsAnnouncements { get; set; }
        public bool IsReminders { get; set; }
        public bool IsAlerts { get; set; }
        public bool IsObservations { get; set; }
        public bool IsHealth { get; set; }
        public bool IsCommunicationOnly { get; set; }
        public bool IsClassTimeTable { get; set; }
        public bool IsSchoolCalendar { get; set; }
        public bool IsApplyLeave { get; set; }
        public bool IsExamSchedule { get; set; }
        public bool IsBusRouteChart { get; set; }
        public bool IsMFeeCollection { get; set; }
        public bool IsMFeeDues { get; set; }
        public bool IsMStudents { get; set; }
        public bool IsMSMS { get; set; }
    }

}
