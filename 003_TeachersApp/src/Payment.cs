/*
 * Holds payment request and response values as strings, including Amount, so no numeric range or
 * format is enforced here; it has no SQLite attributes or key.
 */
namespace TeachersApp
{
    public class Payment

    {
        public string Payment_UPI { get; set; }
        public string Payment_Name { get; set; }
        public string Ref_Id { get; set; }
        public string Amount { get; set; }
        public string Trans_Remarks { get; set; }
        public string PayBy { get; set; }
        public string Status { get; set; }
        public string Trans_Ref { get; set; }
        public string Trans_Id { get; set; }
        public string ResponseCode { get; set; }
        public string ApprovalRefNo { get; set; }
        public string PaymentMode { get; set; }
    }
}
