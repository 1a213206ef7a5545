/*
 * Groups one FeeDue and one FeePaid record under a single object.
 */
namespace TeachersApp.Models
{
    public class Fee
    {
        public FeeDue Dues { get; set; }
        public FeePaid Paid { get; set; }
    }
}
