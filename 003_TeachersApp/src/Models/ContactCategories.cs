/*
 * Pairs a user id with a status, both kept as strings.
 */
namespace TeachersApp.Models
{
    public class ContactCategories
    {
        public string User_ID { get; set; }
        public string Status { get; set; }
    }
}
