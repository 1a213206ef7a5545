/*
 * Holds one leave request with its dates, approval and request status all kept as strings rather
 * than DateTime or bool, so any parsing or formatting of them happens outside this class.
 */
namespace TeachersApp.Models
{
    public class LeaveDetails
    {
        public int LeaveId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string Course { get; set; }
        public string ParentName { get; set; }
        public string Mobile { get; set; }
        public string Description { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string approved { get; set; }
        public string requestStatus { get; set; }
        public string requestDate { get; set; }
    }
}
