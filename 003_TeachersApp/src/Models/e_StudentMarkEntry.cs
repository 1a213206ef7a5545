/*
 * Holds one student's row for mark entry: id, roll number, name, marks as a string and a present
 * flag.
 */
namespace TeachersApp.Models
{
    public class e_StudentMarkEntry
    {
        public int StudentId { get; set; }
        public string RollNo { get; set; }
        public string StudentName { get; set; }
        public string Marks { get; set; }
        public bool IsPresent { get; set; }
    }
}
