/*
 * Plain data holder naming a template with a display name, a description and the name of its page;
 * any property a constructor doesn't set stays null.
 */
namespace TeachersApp.AppLayout.Models
{
    public class Template
    {
        public Template()
        {
        }

        public Template(string name, string description, string pageName, bool isEnabled, string imagePath, bool isNew)
        {
            Name = name;
            Description = description;
            PageName = pageName;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PageName { get; set; }
    }
}
