/*
 * Code-behind for a content view whose XAML markup, compiled at build time, is loaded by its
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.OnBoarding

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughItemPage : ContentView
    {


        public WalkthroughItemPage()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }

    }
}
