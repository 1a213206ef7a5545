/*
 * Gives the page's grouped list a header template built in code once the XAML has loaded. Each
 * group header is a bold, centered label bound to the group's key.
 */
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StudentTimeTablePage : ContentPage
	{
		public StudentTimeTablePage ()
		{
			InitializeComponent ();
			// Must follow InitializeComponent, which creates PendingListView.
			this.LoadDataTemplate();
		}

        private void LoadDataTemplate()
        {
            DataTemplate dataTemplate = new DataTemplate(() =>
            {
                Label label1 = new Label { FontSize = 16, HorizontalTextAlignment = TextAlignment.Center, LineHeight = 1.5, Margin = new Thickness(0, 16, 0, 0) };
                object fontFamily;
                // Looks in the page's resources first, then the application's; if neither has the
                // key, the label keeps its default font.
                if (Resources.TryGetValue("Montserrat-Medium", out fontFamily) || (Application.Current != null && Application.Current.Resources.TryGetValue("Montserrat-Medium", out fontFamily)))
                    label1.FontFamily = (string)fontFamily;
                label1.SetBinding(Label.TextProperty, "Key");
                label1.FontAttributes = FontAttributes.Bold;
                // A dynamic resource, so the color follows later changes to "Gray-700".
                label1.SetDynamicResource(Label.TextColorProperty, "Gray-700");
                return label1;
            });
            PendingListView.GroupHeaderTemplate = dataTemplate;
        }
    }
}
