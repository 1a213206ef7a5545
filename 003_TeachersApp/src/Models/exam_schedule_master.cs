/*
 * Holds an exam schedule id, the exam name and its term id.
 */
namespace TeachersApp.Models
{
    public class exam_schedule_master
    {
        public int exam_schedule_id { get; set; }
        public string exam_name { get; set; }
        public int TermID { get; set; }
    }
}
