/*
 * Holds a photo category with its id, name, serial number, org and campus ids, and a result
 * string.
 */
namespace TeachersApp.Models
{
    public class PhotoTypes
    {
        public int PhotoTypeId { get; set; }
        public string PhotoType { get; set; }
        public int SlNo { get; set; }
        public int OrgId { get; set; }
        public int CampusId { get; set; }
        public string result { get; set; }
    }
}
