// Stand-in for the Syncfusion card view: a ContentView with a border, corner radius and shadow flag.
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    public class SfCardView : ContentView
    {
        public double BorderWidth { get; set; }
        public Thickness CornerRadius { get; set; }
        public bool HasShadow { get; set; }
    }
}
