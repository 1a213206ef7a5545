/*
 * Subclass of Editor that adds no members and behaves exactly like Editor.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class BorderlessEditor : Editor
    {
    }
}
