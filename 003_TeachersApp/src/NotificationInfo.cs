/*
 * Holds a notification's app id, message id and sender as settable strings.
 */
namespace TeachersApp
{
    public class NotificationInfo
    {
        public string schoolAppId { get; set; }
        public string message_id { get; set; }
        public string message_from { get; set; }
    }
}
