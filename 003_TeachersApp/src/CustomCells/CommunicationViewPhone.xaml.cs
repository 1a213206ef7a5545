/*
 * A Xamarin.Forms list cell whose layout is declared in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TeachersApp.CustomCells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CommunicationViewPhone : ViewCell
	{
        public CommunicationViewPhone()
        {
			// Builds the views declared in the XAML; the cell stays empty without it.
			InitializeComponent();
        }
    }
}
