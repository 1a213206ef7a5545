/*
 * Full-area overlay that starts hidden over a 40% translucent black background and hides itself
 * again whenever any part of it is tapped.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class CommunicationButtonsView : ContentView
    {
        public CommunicationButtonsView()
        {
            IsVisible = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsVisible = false;
            GestureRecognizers.Add(tap);
        }
    }
}
