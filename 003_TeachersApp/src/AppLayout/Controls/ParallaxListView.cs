/*
 * List view whose header, when it is a View, moves down by half the scroll offset: scrolling 100
 * shifts it 50, so it lags behind the rows.
 */
using Xamarin.Forms;

namespace TeachersApp.AppLayout.Controls
{
    public class ParallaxListView : ListView
    {
        public ParallaxListView()
        {
            Scrolled += (sender, e) =>
            {
                if (Header is View header)
                {
                    header.TranslationY = e.ScrollY / 2;
                }
            };
        }
    }
}
