/*
 * Code-behind for a XAML resource dictionary, compiled at build time and kept from linker
 * trimming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Loads the XAML-declared resources into this dictionary; without it the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
