/*
 * Holds a leave application: school, student and leave ids, a DateTime range and request date,
 * descriptive strings, approval and status strings, and a result string.
 */
using System;

namespace TeachersApp.Models
{
    public class apply_leave
    {
        public int SchoolId { get; set; }
        public int student_id { get; set; }
        public int leave_Id { get; set; }
        /// <summary>
        /// Unlike LeaveDetails, dates here are DateTime values, so moving data between the two
        /// needs explicit formatting or parsing.
        /// </summary>
        public DateTime leaveFromDate { get; set; }
        public DateTime leaveToDate { get; set; }
        public string description { get; set; }
        public string parentName { get; set; }
        public string mobileNo { get; set; }
        public string studentName { get; set; }
        public string course { get; set; }
        public string approved { get; set; }
        public string requestStatus { get; set; }
        public DateTime requestDate { get; set; }
        public string result { get; set; }
    }
}
