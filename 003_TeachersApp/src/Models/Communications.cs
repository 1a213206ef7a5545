/*
 * Carries a record together with raw file bytes, that file's name and a result string in one
 * object.
 */
namespace TeachersApp.Models
{
    public partial class Communications
    {
        public z_from_school ComRecord { get; set; }
        public byte[] filedata { get; set; }
        public string FileName { get; set; }

        public string result { get; set; }

    }
}
