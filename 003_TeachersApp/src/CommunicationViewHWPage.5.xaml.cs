/*
 * Part of a content page that builds a header template for date groups, labelling each group with
 * its converted key. Font and converter are looked up first in the page's resources and then in
 * the application's.
 */
using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using TeachersApp.Views;

namespace TeachersApp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CommunicationViewHWPage : ContentPage
	{
		public CommunicationViewHWPage()
		{
			InitializeComponent();
		}

		private DataTemplate CreateDateGroupHeaderTemplate()
		{
			return new DataTemplate(() =>
			{
				var label = new Label
				{
					Margin = new Thickness(0, 16, 0, 0),
					FontSize = 12,
					HorizontalTextAlignment = TextAlignment.Center,
					LineHeight = 1.5
				};

				label.FontFamily = FindResource("Montserrat-Medium") as string;
				label.SetBinding(Label.TextProperty, new Binding("Key", converter: FindResource("DateTimeToStringConverter") as IValueConverter));
				// A dynamic resource reference lets the text colour follow later changes to the
				// "Gray-700" entry.
				label.SetDynamicResource(Label.TextColorProperty, "Gray-700");

				return label;
			});
		}

		private object FindResource(string key)
		{
			// Checking the page first lets a page-level entry override an application-level one
			// with the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;

			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;

			// Callers cast the result with "as", so a missing key leaves the font family or
			// converter null.
			return null;
		}
	}
}
