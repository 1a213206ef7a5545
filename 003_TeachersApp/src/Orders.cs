/*
 * Carries order and transaction values as a plain data object with no SQLite attributes, so
 * nothing here marks a primary key or table mapping. Its fields are only stored and read; no
 * member computes or validates another.
 */
using System;

namespace TeachersApp
{
    public class Orders
    {
        public DateTime Order_Date { get; set; }
        public string Order_No { get; set; }
        public string Islocked { get; set; }
        public string TransType { get; set; }
        public int Shift { get; set; }
        public string Address { get; set; }
        public int Trans_ID { get; set; }
        public int Order_Type { get; set; }
        public int Sale_Type_id { get; set; }
        public string PayIDs { get; set; }
        public decimal billAmount { get; set; }
        public string deletedItems { get; set; }
        public string Indent_No { get; set; }
        public int RTrans_ID { get; set; }
        public int Route_ID { get; set; }
        public int Supervisor_ID { get; set; }
        public DateTime TDate { get; set; }
        public DateTime frdt { get; set; }
        public DateTime todt { get; set; }
        /// <summary>
        /// Batch_ID is a 16-bit integer, so it can only hold values from -32768 to 32767.
        /// </summary>
        public Int16 Batch_ID { get; set; }
        public int Agent_ID { get; set; }
        public string Entry_Ref { get; set; }
        /// <summary>
        /// Paid_amount is a double while billAmount is a decimal, so any arithmetic between them
        /// needs an explicit cast in C#.
        /// </summary>
        public double Paid_amount { get; set; }
        /// <summary>
        /// These grouped fields are plain strings; this class does not split, parse or check them.
        /// </summary>
        public string Ids { get; set; }
        public string itemids { get; set; }
        public string disps { get; set; }
        public string cards { get; set; }
        public string rets { get; set; }
        public string dams { get; set; }
        public string frees { get; set; }
        public string unitRates { get; set; }
        public string discounts { get; set; }
        public string tax { get; set; }
        public string Title { get; set; }
        public string ShiftName { get; set; }
    }
}
