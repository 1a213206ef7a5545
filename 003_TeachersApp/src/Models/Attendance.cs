/*
 * Wraps a single StudentAttendance in its Student property.
 */
namespace TeachersApp.Models
{
    public class Attendance
    {
        public StudentAttendance Student { get; set; }
    }
}
