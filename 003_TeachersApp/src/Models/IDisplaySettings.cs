namespace TeachersApp.Models
{
    // <summary>
    // Device Tracker : Used to get device details
    // </summary>
    public interface IDisplaySettings
    {
        double GetHeight();

        double GetWidth();

        string GetAppVersion();

        string GetVersion();

        string GetModel();

        string GetDevice();

        /// <summary>
        /// Returns a double while GetAppVersion returns a string, so comparing the two needs a
        /// conversion.
        /// </summary>
        double PlayStoreVersion();
    }
}
