using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;

namespace TeachersApp
{
    public partial class LiveStudentsPage : ContentPage
    {
    }
}
