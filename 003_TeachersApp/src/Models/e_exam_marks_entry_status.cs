namespace TeachersApp.Models
{
    public class e_exam_marks_entry_status
    {
    }
}
