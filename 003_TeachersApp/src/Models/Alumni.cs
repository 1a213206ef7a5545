/*
 * Holds an int SchoolId and ten strings: student name, mobile, email, from and to class, from and
 * to year, occupation, message and result. The years are kept as strings, not numbers.
 */
namespace TeachersApp.Models
{
    public class Alumni
    {
        public int SchoolId { get; set; }
        public string StudentName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string FromClass { get; set; }
        public string ToClass { get; set; }
        public string FromYear { get; set; }
        public string ToYear { get; set; }
        public string Occupation { get; set; }
        public string Message { get; set; }
        public string result { get; set; }
    }
}
