/*
 * Code-behind for a list cell whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutgoingTextTemplate : ViewCell
    {
        public OutgoingTextTemplate()
        {
            // Loads the XAML layout into this cell; without it the cell has no content.
            InitializeComponent();
        }
    }
}
