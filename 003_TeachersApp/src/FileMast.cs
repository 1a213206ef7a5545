/*
 * Carries an uploaded file as raw bytes, with its name, type, description, agent and employee ids,
 * a result text, column mappings, and mobile and email row counts.
 */
using System.Collections.Generic;

namespace TeachersApp
{
    public class FileMast
    {
        public string description { get; set; }
        public string ptype { get; set; }
        public byte[] filedata { get; set; }
        public int Agent_ID { get; set; }
        public int empId { get; set; }

        public string FileName { get; set; }
        public string result { get; set; }

        public IEnumerable<ExcelColumn_Properties> exData { get; set; }

        public int noofExcelMobileRows { get; set; }


        public int noofExcelEmailRows { get; set; }
    }
}
