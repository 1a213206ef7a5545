/*
 * Holds a registration id, a name, a DateTime and a title.
 */
using System;

namespace TeachersApp.Models
{
    public class z_from_school
    {
        public int reg_id { get; set; }
        public string sname { get; set; }
        public DateTime tdate { get; set; }
        public string title { get; set; }
    }
}
