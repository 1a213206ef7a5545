/*
 * Lists one fee particular with its due date, fee, concession, fine and payable amount, all held
 * as strings.
 */
namespace TeachersApp.Models
{
   public class FeeStructureBO
    {
        public string FeeParticular { get; set; }
        public string DueDate { get; set; }
        public string Fee { get; set; }
        public string Concession { get; set; }
        public string Fine { get; set; }
        public string PayableFee { get; set; }
    }
}
