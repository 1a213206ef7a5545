/*
 * Subclass of Entry that adds no members and behaves exactly like Entry.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class BorderlessEntry : Entry
    {
    }
}
