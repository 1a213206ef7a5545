/*
 * Holds three strings, tDate, Per1 and Per2, each null until set.
 */
namespace TeachersApp.Models
{
    public class AbsentsBO
    {
        public string tDate { get; set; }
        public string Per1 { get; set; }
        public string Per2 { get; set; }
    }
}
