/*
 * Pairs a display name with an icon string, both plain settable properties.
 */
namespace TeachersApp.Models
{
    public class Category
    {
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
