namespace TeachersApp.Models
{
    public class e_StudentMarkEntry
    {
    }
}
