/*
 * Describes one column mapping: a contact field, the chosen Excel column, the available Excel
 * column names, a database column, and counts of mobile and email rows.
 */
using System.Collections.Generic;

namespace TeachersApp
{
    public class ExcelColumn_Properties
    {

        public string Dtype { get; set; }
        public string ContactColumn { get; set; }
        public string ExcelColumn { get; set; }
        public List<ExcelColName_Properties> ExcelFileColumns { get; set; }

        /// dummy for mapping
        public string dummyCol { get; set; }

        public string DatabaseCol { get; set; }

        public int NoofExcelMobileRows { get; set; }

        public int NoofExcelEmailRows { get; set; }

    }

    /// <summary>
    /// Holds one Excel column name, as listed in ExcelFileColumns.
    /// </summary>
    public class ExcelColName_Properties
    {
        public string ExcelColName { get; set; }
    }


}
