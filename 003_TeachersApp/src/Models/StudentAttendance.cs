/*
 * Holds one month's attendance figures, each kept as a string, plus the list of absences.
 */
using System.Collections.Generic;

namespace TeachersApp.Models
{
    public class StudentAttendance
    {
        public string Month { get; set; }
        public string WorkingDays { get; set; }
        public string PresentDays { get; set; }
        public string AbsentDays { get; set; }
        public string HoliDays { get; set; }
        /// <summary>
        /// AbsentsList starts as an empty list, so it is non-null unless a caller assigns null.
        /// </summary>
        public List<AbsentsBO> AbsentsList { get; set; } = new List<AbsentsBO>();
    }
}
