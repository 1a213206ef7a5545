using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("CommunicationHWStudentsPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CommunicationHWStudentsPage : global::Xamarin.Forms.ContentPage
    {
    }
}
