/*
 * Bundles an Attn_Entry record with Marks, Presents, Stu_Ids and result strings.
 */
namespace TeachersApp.Models
{
    public class Attendance_Data
    {
        public Attn_Entry AttRecord { get; set; }
        public string Marks { get; set; }
        public string Presents { get; set; }
        public string Stu_Ids { get; set; }
        public string result { get; set; }
    }
}
