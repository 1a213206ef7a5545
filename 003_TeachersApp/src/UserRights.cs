/*
 * Numeric codes for the homework, event and message categories.
 */
namespace TeachersApp
{
    public class UserRights
    {
        public enum CategoryType
        {
            HomeWork = 101,
            Events = 102,
            Messages = 103
        }
    }
}
