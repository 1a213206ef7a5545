using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TeachersApp.Views.Shopping
{
	[Preserve(AllMembers = true)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Styles : ResourceDictionary
	{
		public Styles()
		{
			// Without this call the dictionary holds none of its XAML styles.
			this.InitializeComponent();
		}
	}
}
