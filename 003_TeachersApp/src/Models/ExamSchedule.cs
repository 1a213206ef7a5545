/*
 * Holds one exam row, with its name, date, subject and syllabus all kept as strings.
 */
namespace TeachersApp.Models
{
    public class ExamSchedule
    {
        public string ExamName { get; set; }
        public string Date { get; set; }
        public string Subject { get; set; }
        public string Syllabus { get; set; }
    }
}
