/*
 * One timetable slot: period and day number as ints, with day name, subject, time, faculty and
 * link as strings.
 */
namespace TeachersApp.Models
{
   public class TimeTableBO
    {
        public int Period { get; set; }
        public int Day_No { get; set; }
        public string Day { get; set; }
        public string Subject { get; set; }
        public string PTime { get; set; }
        public string Faculty { get; set; }
        public string Link { get; set; }
    }
}
