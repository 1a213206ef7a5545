/*
 * Xamarin.Forms cell whose visual content is built from its compiled XAML in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationView : ViewCell
    {
        public CommunicationView()
        {
            InitializeComponent();
        }
    }
}
