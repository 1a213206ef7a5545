/*
 * One shared instance holds the safe-area flag and the height that pages read on resize.
 */
namespace TeachersApp
{
    public class AppSettings
    {
        public static AppSettings Instance { get; } = new AppSettings();

        public bool IsSafeAreaEnabled { get; set; }

        public double SafeAreaHeight { get; set; }
    }
}
