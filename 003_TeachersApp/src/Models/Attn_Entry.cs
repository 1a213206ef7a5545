/*
 * Holds one attendance entry as plain settable properties: a DateTime, class, LFourID and campus
 * ids, a roll number, student ids packed into one string, and twelve string columns, with no logic
 * or validation.
 */
using System;

namespace TeachersApp.Models
{
    public class Attn_Entry
    {
        public DateTime tdate { get; set; }
        public string student_Ids { get; set; }
        public int cls_id { get; set; }
        public int LFourID { get; set; }
        public int CampusId { get; set; }
        public string Rollno { get; set; }
        /// <summary>
        /// col1 through col12 are twelve untyped string slots; nothing in this class gives them
        /// meanings.
        /// </summary>
        public string col1 { get; set; }
        public string col2 { get; set; }
        public string col3 { get; set; }
        public string col4 { get; set; }
        public string col5 { get; set; }
        public string col6 { get; set; }
        public string col7 { get; set; }
        public string col8 { get; set; }
        public string col9 { get; set; }
        public string col10 { get; set; }
        public string col11 { get; set; }
        public string col12 { get; set; }
    }
}
