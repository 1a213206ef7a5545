/*
 * Subclass of Frame that adds no members and behaves exactly like Frame.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class CustomShadowFrame : Frame
    {
    }
}
