/*
 * Subclasses FeePaidBO without adding members, giving it a Models-namespace name.
 */
namespace TeachersApp.Models
{
    public class FeePaid : FeePaidBO
    {
    }
}
