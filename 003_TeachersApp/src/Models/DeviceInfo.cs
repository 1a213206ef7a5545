/*
 * Maps a token, the SQLite primary key, to a device string, so each token keys one row.
 */
namespace TeachersApp.Models
{
    public   class DeviceInfo
    {
        [SQLite.PrimaryKeyAttribute()]
        public string token { get; set; }
        public string device { get; set; }
    }
}
