/*
 * Describes one SMS campaign message: its sender, target mobile number, text, status strings and
 * the time points it passes through. The DateTime fields are non-nullable, so any time left unset
 * reads as DateTime.MinValue.
 */
using System;

namespace TeachersApp.Models
{
    public class SMS_Campaign
    {
        public int CampaignID { get; set; }
        public Int16 ServiceProviderID { get; set; }
        public string SenderID { get; set; }
        public int Emp_ID { get; set; }
        public DateTime TdateTime { get; set; }
        public DateTime ScheduleDateTime { get; set; }
        public string Campaign_Status { get; set; }
        public DateTime PushDateTime { get; set; }
        public DateTime DeliveryDateTime { get; set; }
        public string DeliveryStatus { get; set; }
        public string MobileNo { get; set; }
        public string Message { get; set; }
    }
}
