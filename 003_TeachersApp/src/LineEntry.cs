/*
 * Subclasses Entry without adding any members of its own.
 */
using Xamarin.Forms;

namespace TeachersApp
{
    public class LineEntry : Entry
    {
    }
}
