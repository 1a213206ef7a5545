/*
 * Holds one chat or notification line as strings, with Time kept as text and HWRecord carrying an
 * eCommunications record alongside it.
 */
namespace TeachersApp.Models
{
    public class ChatDetail
    {
        public int StudentId { get; set; }
        public string SenderName { get; set; }
        public string Message { get; set; }
        public string MessageType { get; set; }
        public string ImagePath { get; set; }
        public string Mobile { get; set; }
        public string Time { get; set; }
        public string NotificationType { get; set; }
        public eCommunications HWRecord { get; set; }
    }
}
