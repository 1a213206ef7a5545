using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Shopping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Without this call the dictionary holds none of its XAML styles.
            InitializeComponent();
        }
    }
}
