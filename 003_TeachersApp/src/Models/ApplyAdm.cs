/*
 * Holds an int SchoolId and ten strings: contact name, mobile, present class, admission class,
 * present school, branch, state, curriculum, message and result.
 */
namespace TeachersApp.Models
{
    public class ApplyAdm
    {
        public int SchoolId { get; set; }
        public string ContactName { get; set; }
        public string Mobile { get; set; }
        public string PresentClass { get; set; }
        public string AdmissionClass { get; set; }
        public string PresentSchool { get; set; }
        public string Branch { get; set; }
        public string State { get; set; }
        public string Curriculum { get; set; }
        public string Message { get; set; }
        public string result { get; set; }
    }
}
