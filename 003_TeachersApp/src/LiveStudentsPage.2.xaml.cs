/*
 * Constructs the live students page by loading its compiled XAML layout, then initializing its
 * data.
 */
using TeachersApp.ModelViews;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveStudentsPage : ContentPage
    {
        public LiveStudentsPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so XAML-defined controls already exist when this
            // executes.
            InitData();
        }
    }
}
