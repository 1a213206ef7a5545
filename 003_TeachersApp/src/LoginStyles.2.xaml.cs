/*
 * Defines a resource dictionary whose entries come from its compiled XAML, loaded when the
 * constructor calls InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class LoginStyles : ResourceDictionary
    {
        public LoginStyles()
        {
            InitializeComponent();
        }
    }
}
