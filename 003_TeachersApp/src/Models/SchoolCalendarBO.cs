/*
 * Holds a calendar entry with both a string Date and a DateTime CDate, plus a description and a
 * category.
 */
using System;

namespace TeachersApp.Models
{
    public class SchoolCalendarBO
    {
        public int SlNo { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }

        public DateTime CDate { get; set; }
        public string Category { get; set; }
    }
}
