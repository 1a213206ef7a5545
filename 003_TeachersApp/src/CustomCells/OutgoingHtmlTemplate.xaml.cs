/*
 * A list cell whose view tree is defined entirely in its compiled XAML, with no added code-behind
 * logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutgoingHtmlTemplate : ViewCell
    {
        public OutgoingHtmlTemplate()
        {
            // Builds the XAML-declared content; without this call the cell renders empty.
            InitializeComponent();
        }
    }
}
