/*
 * Identifies one combination of exam schedule, term, campus, class, level-4 group and subject
 * group, together with its maximum marks, employee id and MarksGiven value.
 */
namespace TeachersApp.Models
{
    public class e_exam_marks_entry_status
    {
        public int SchoolId { get; set; }
        public int exam_schedule_id { get; set; }
        public int TermId { get; set; }
        public int CampusId { get; set; }
        public int cls_id { get; set; }
        public int Level4Id { get; set; }
        public int GroupId { get; set; }
        public string Group_name { get; set; }
        public int MaxMarks { get; set; }
        /// <summary>
        /// MarksGiven is a string while MaxMarks is an int, so comparing them needs a conversion.
        /// </summary>
        public string MarksGiven { get; set; }
        public int EmpId { get; set; }
    }
}
