using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Fills this dictionary from the paired XAML; without this call it stays empty.
            InitializeComponent();
        }
    }
}
