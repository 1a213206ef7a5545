/*
 * A list cell whose layout comes entirely from its build-time-compiled XAML, with members kept
 * from linker trimming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingTextTemplate : ViewCell
    {
        public IncomingTextTemplate()
        {
            // Builds the views declared in the XAML; the cell stays empty without this call.
            InitializeComponent();
        }
    }
}
