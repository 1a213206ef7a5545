/*
 * Subclasses ContentPage without setting any content or behavior.
 */
using Xamarin.Forms;

namespace TeachersApp
{
    public class OnlineTestPage : ContentPage
    {
    }
}
