/*
 * Code-behind for a Xamarin.Forms resource dictionary whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginStyles : ResourceDictionary
    {
        public LoginStyles()
        {
            // Loads the XAML-defined resources into this dictionary.
            InitializeComponent();
        }
    }
}
