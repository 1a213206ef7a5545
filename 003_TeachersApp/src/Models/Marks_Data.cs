namespace TeachersApp.Models
{
    public class Marks_Data
    {
        public string result { get; set; }
    }
}
