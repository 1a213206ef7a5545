using Xamarin.Forms;
namespace TeachersApp.Common
{
    /// <summary>
    /// Subclasses StackLayout without adding members, so all layout behaviour comes from the base.
    /// </summary>
    public class CustomFrame : StackLayout
    {
        /// <summary>
        /// Empty constructor; StackLayout's defaults apply unchanged.
        /// </summary>
        public CustomFrame()
        {
        }
    }
}
