/*
 * Holds the device fields of GPS_Devices without SchoolId or DeviceList, serving as the flat item
 * type of that list.
 */
namespace TeachersApp.Models
{
    public class GPS_Devices2
    {
        public string DeviceId { get; set; }
        public string Device { get; set; }
        public bool StartStop { get; set; }
        public string Status { get; set; }
        public string tDate { get; set; }
        public string Contact { get; set; }
        public string result { get; set; }
    }
}
