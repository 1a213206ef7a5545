/*
 * Code-behind for a compiled XAML resource dictionary, kept intact by the linker through its
 * Preserve attribute.
 */
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.AboutUs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the resources declared in the paired XAML into this dictionary; without this
            // call it stays empty.
            InitializeComponent();
        }
    }
}
