#pragma warning disable
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp {
	[XamlFilePathAttribute("CommunicationHWStudentsPage.xaml")]
	[XamlCompilationAttribute(XamlCompilationOptions.Compile)]
	public partial class CommunicationHWStudentsPage : ContentPage {
	}
}
