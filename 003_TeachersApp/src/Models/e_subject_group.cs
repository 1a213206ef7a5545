/*
 * Holds a subject group's id, name and icon, plus an EnableButton flag.
 */
namespace TeachersApp.Models
{
    public class e_subject_group
    {
        public int GroupId { get; set; }
        public string Group_name { get; set; }
        public string Icon { get; set; }
        public bool EnableButton { get; set; }
    }
}
