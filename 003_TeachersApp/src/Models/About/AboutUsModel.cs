/*
 * Carries four strings: an employee name, a full description and two image values.
 */
namespace TeachersApp.Models.About
{
    public class AboutUsModel
    {
        public string EmployeeName { get; set; }
        public string Image { get; set; }
        public string FullDescription { get; set; }
        public string FullImage { get; set; }
    }
}
