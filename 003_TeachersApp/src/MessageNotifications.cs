/*
 * Nests an enum with two values, AllowLandscape and PreventLandscape.
 */
namespace TeachersApp
{
    public class MessageNotifications
    {
        public enum EventName
        {
            AllowLandscape,
            PreventLandscape
        }
    }
}
