/*
 * Carries a photo's raw bytes for one student of one organisation, with its extension, a PType
 * string and a result.
 */
namespace TeachersApp.Models
{
    public partial class StudentPhoto
    {
        public int OrgId { get; set; }
        public int StudentId { get; set; }
        public byte[] fileBytes { get; set; }
        public string Extension { get; set; }
        public string PType { get; set; }
        public string result { get; set; }
    }
}
