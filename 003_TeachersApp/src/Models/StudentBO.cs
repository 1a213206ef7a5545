/*
 * Models students in three shapes. StudentBO is a profile record that mixes ids, display strings
 * and a set of boolean flags. AdmissionReport is a wide admission row with addresses, parent and
 * guardian, identity document, enquiry and passport details, and StudentReport is a slim list row.
 * Both report classes carry IsSelect so rows can be ticked in a list, and both are partial, so
 * other parts may add members. StudentBO keeps DOB as a string while AdmissionReport keeps it as a
 * DateTime, so moving a value between them needs a parse or format step.
 */
using System;

namespace TeachersApp.Models
{
  public class StudentBO
    {
        /// <summary>
        /// Numeric keys for school, student, session, campus, class and course category, which
        /// default to 0 when not set.
        /// </summary>
        public int SchoolId { get; set; }
        public int StudentId { get; set; }

      
        public int SessionId { get; set; }
        public int CampusId { get; set; }
        public int ClassId { get; set; }
        public int LFourId { get; set; }


        public int CourseCategoryId { get; set; }
 
      


        /// <summary>
        /// Display fields are strings, including DOB, RollNo and PinCode, so nothing here is parsed
        /// or checked, and each stays null until filled.
        /// </summary>
        public string AdmissionNo { get; set; }
        public string StudentName { get; set; }
        public string Gender { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string RollNo { get; set; }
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
        /// The boolean flags all default to false, so a fresh StudentBO has every flag off until it
        /// is set.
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

        public bool IsMFeeCollection { get; set; }
        public bool IsMFeeDues { get; set; }
        public bool IsMStudents { get; set; }
        public bool IsMSMS { get; set; }
        /// <summary>
        /// Agency_ID and Emp_ID sit beside the student ids and both default to 0 when unset.
        /// </summary>
        public int Agency_ID { get; set; }
        public int Emp_ID { get; set; }

        /// <summary>
        /// Categories is a single string rather than a collection.
        /// </summary>
        public string Categories { get; set; }


    }

    public partial class AdmissionReport
    {
        /// <summary>
        /// Identifiers here mix types: Student_Id is an int while App_No, Reg_No and Admission_No
        /// are strings.
        /// </summary>
        public int Student_Id { get; set; }
        public string App_No { get; set; }
        public string Reg_No { get; set; }
        /// <summary>
        /// Dates such as Reg_Date and Admission_Date are non-nullable DateTime, so an unset date
        /// reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Reg_Date { get; set; }
        public string Admission_No { get; set; }
        public System.DateTime Admission_Date { get; set; }
        public string Student_Name { get; set; }
      
        public string Gender { get; set; }
        public System.DateTime DOB  { get; set; }
        public System.DateTime DOJ { get; set; }
        /// <summary>
        /// IsDayScholar, IsTransport and IsHostel are strings, not bools, unlike IsSelect at the
        /// end of the class.
        /// </summary>
        public string IsDayScholar { get; set; }
        public string Admission_Route { get; set; }
        public string Admission_Stage { get; set; }
        public string Session { get; set; }
        public string Admission_Class { get; set; }
        public string Admission_Type { get; set; }
        public string Student_Mobile { get; set; }
        public string Student_Email { get; set; }
        /// <summary>
        /// The Pre_ fields and the Per_ fields form two parallel address blocks, each with house
        /// number, street, city, state, country and pin code.
        /// </summary>
        public string Pre_HNo { get; set; }
        public string Pre_Street { get; set; }
        public string Pre_City { get; set; }
        public string Pre_State { get; set; }
        public string Pre_Country { get; set; }
        public string Pre_PinCode { get; set; }
        public string Per_HNo { get; set; }
        public string Per_Street { get; set; }
        public string Per_City { get; set; }
        public string Per_State { get; set; }
        public string Per_Country { get; set; }
        public string Per_PinCode { get; set; }
        public string Perf_Contact { get; set; }
        public string Emer_Contact { get; set; }
        public string Contact_Email { get; set; }
        public string Present_Class { get; set; }
        public string Section { get; set; }
        public string Hostel_Alloted { get; set; }
        public string Route_Alloted { get; set; }
        public string Stage_Alloted { get; set; }
        public string IsTransport { get; set; }
        public string IsHostel { get; set; }
        public string Father_Name { get; set; }
        public string Father_Occupation { get; set; }
        public string Father_WorkDetails { get; set; }
        public string Father_Mobile { get; set; }
        public string Father_Phone { get; set; }
        /// <summary>
        /// Annual incomes are decimal and default to 0, so a stored zero cannot be told apart from
        /// a value that was never set.
        /// </summary>
        public decimal Father_AnnualIncome { get; set; }
        public string Father_Email { get; set; }
        public string Father_PanCard_No { get; set; }
        public string Mother_Name { get; set; }
        public string Mother_Occupation { get; set; }
        public string Mother_WorkDetails { get; set; }
        public string Mother_Mobile { get; set; }
        public string Mother_Phone { get; set; }
        public decimal Mother_AnnualIncome { get; set; }
        public string Mother_Email { get; set; }
        public string Mother_PanCard_No { get; set; }
        public string Guardian_Name { get; set; }
        public string Guardian_Occupation { get; set; }
        public string Guardian_WorkDetails { get; set; }
        public string Guardian_Mobile { get; set; }
        public string Guardian_Phone { get; set; }
        public decimal Guardian_AnnualIncome { get; set; }
        public string Guardian_Email { get; set; }
        public string Guardian_PanCard_No { get; set; }
        public string Roll_No { get; set; }
        public string Nationality { get; set; }
        public string MotherTongue { get; set; }
        public string Religion { get; set; }
        public string CasteCategory { get; set; }
        public string Caste { get; set; }
        /// <summary>
        /// SSC and Inter result details, including year of pass, are all strings.
        /// </summary>
        public string SSC_YearofPass { get; set; }
        public string SSC_HallTicketNo { get; set; }
        public string SSC_Regular { get; set; }
        public string SSC_Supplementary { get; set; }
        public string Inter_YearofPass { get; set; }
        public string Inter_HallTicketNo { get; set; }
        public string Inter_Regular { get; set; }
        public string Inter_Supplementary { get; set; }
        public string AadhaarCardNo { get; set; }
        public string RationCardNo { get; set; }

        public string Status { get; set; }
        public string enq_status { get; set; }

        public string bloodgroup { get; set; }
        public string height { get; set; }
        public string weight { get; set; }
        public string Hobbies { get; set; }
        public string placeofbirth { get; set; }
        public string passport_no { get; set; }
        public System.DateTime dateofIssue { get; set; }
        public System.DateTime dateofExpiry { get; set; }
        public string passport_remarks { get; set; }
        public string referred_by { get; set; }
        public string ref_name { get; set; }
        public string ref_contact_number { get; set; }
        public string ref_address { get; set; }
        public string ref_working { get; set; }
        public string ref_designation { get; set; }
        public string ref_remarks { get; set; }
        public System.DateTime interview_date { get; set; }
        /// <summary>
        /// interview_time is a full DateTime like interview_date, so the date and the time live in
        /// two separate fields of the same type.
        /// </summary>
        public System.DateTime interview_time { get; set; }
        public int enq_submission_id { get; set; }

        /// <summary>
        /// pro_admission_no, admission_status and pro_admissiondate form a separate set beside the
        /// main admission fields.
        /// </summary>
        public string pro_admission_no { get; set; }
        public string admission_status { get; set; }
        public System.DateTime pro_admissiondate { get; set; }
        public string submission_name { get; set; }

        public string MaterialCouponNo { get; set; }
        public string SSP_DocNo { get; set; }
        public string SSP_DocIssBy { get; set; }
        public string SSP_DocIssOn { get; set; }
        public string COBatch_DecForm { get; set; }
        public string ICBatch_DecForm { get; set; }
        public string BusFacility_DecForm { get; set; }
        /// <summary>
        /// IsSelect is a plain auto-property with no change notification, unlike IsSelect on the
        /// fee due rows, so a binding will not see later changes made in code.
        /// </summary>
        public bool IsSelect { get; set; }
    }



    public partial class StudentReport
    {
        public int Student_Id { get; set; }
        public string Admission_No { get; set; }
        public string Student_Name { get; set; }

        public string Gender { get; set; }
        public string Perf_Contact { get; set; }
        public string Course { get; set; }
        public string Section { get; set; }
        public string Father_Name { get; set; }
        public string Mother_Name { get; set; }
        public string Roll_No { get; set; }
        public bool IsSelect { get; set; }

        /// <summary>
        /// tDate is non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime tDate { get; set; }
    }
}
