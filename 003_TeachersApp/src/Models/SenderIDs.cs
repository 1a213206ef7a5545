/*
 * Links a sender ID to an employee id with a status string.
 */
namespace TeachersApp.Models
{
    public class SenderIDs
    {
        public string SenderID { get; set; }
        public int Emp_ID { get; set; }
        public string Status { get; set; }
    }
}
