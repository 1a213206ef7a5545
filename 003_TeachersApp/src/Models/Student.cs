/*
 * Subclasses StudentReport without adding any members.
 */
namespace TeachersApp.Models
{
    public class Student : StudentReport
    {
    }
}
