using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Styles
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationStyles : ResourceDictionary
    {
        public CommunicationStyles()
        {
            // Loads the styles declared in XAML; without it the dictionary stays empty.
            InitializeComponent();
        }
    }
}
