/*
 * Bundles a marks-entry status record with Marks, Presents and Stu_Ids each held as one string,
 * plus a result string.
 */
namespace TeachersApp.Models
{
    public class Marks_Data
    {
        public e_exam_marks_entry_status MarksRecord { get; set; }
        public string Marks { get; set; }
        public string Presents { get; set; }
        public string Stu_Ids { get; set; }
        public string result { get; set; }
    }
}
