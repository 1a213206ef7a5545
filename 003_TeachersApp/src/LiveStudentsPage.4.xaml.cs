using Xamarin.Forms.Xaml;
namespace TeachersApp {
    [XamlFilePath("LiveStudentsPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveStudentsPage : global::Xamarin.Forms.ContentPage {
    }
}
