/*
 * Resource dictionary filled from its paired XAML, compiled at build time and kept from linker
 * removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.ErrorAndEmpty
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the XAML-defined entries; the dictionary stays empty without this call.
            InitializeComponent();
        }
    }
}
