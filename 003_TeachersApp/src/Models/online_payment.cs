/*
 * Holds one online payment request: school, campus and student ids, gateway and UPI id, an amount,
 * the pay_ids, dues and paids strings, a transaction number and a result string.
 */
namespace TeachersApp.Models
{
    public class online_payment
    {
        public int SchoolId { get; set; }
        public int CampusId { get; set; }
        public int student_Id { get; set; }
        public string gateway { get; set; }
        public string upi_id { get; set; }
        /// <summary>
        /// amount is decimal, so currency values keep exact decimal digits without binary
        /// floating-point rounding.
        /// </summary>
        public decimal amount { get; set; }
        public string pay_ids { get; set; }
        public string dues { get; set; }
        public string paids { get; set; }
        public string transaction_no { get; set; }
        public string result { get; set; }
    }
}
