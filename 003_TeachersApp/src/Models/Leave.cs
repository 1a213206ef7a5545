/*
 * Wraps one LeaveDetails record under the LeaveReq property.
 */
namespace TeachersApp.Models
{
    public class Leave
    {
        public LeaveDetails LeaveReq { get; set; }
    }
}
