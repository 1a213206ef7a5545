/*
 * Holds per-agency settings: agency id, country and business codes, plus reslt and User_Host
 * strings.
 */
namespace TeachersApp.Models
{ 
    public partial class Settings
    {
        public int Id { get; set; }
        public int Agency_ID { get; set; }
        public string CountryCode { get; set; }
        public string BusinessCode { get; set; }

        public string reslt { get; set; }
        public string User_Host { get; set; }
    }
}
