/*
 * Holds a name, a text and an image path as plain strings.
 */
namespace TeachersApp.Models
{
    public class Profile
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string ImagePath { get; set; }
    }
}
