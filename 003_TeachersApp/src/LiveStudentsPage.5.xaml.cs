using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp {
    [XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class LiveStudentsPage : ContentPage {
		public LiveStudentsPage() {
			InitializeComponent();
		}

		DataTemplate CreateSwipeTemplate() {
			// The factory runs once per row, so every row gets its own border and buttons.
			return new DataTemplate(() => {
				var border = new SfBorder {
					Margin = new Thickness(0, 8),
					BorderColor = (Color)FindResource("Transparent"),
					BorderWidth = 0,
					CornerRadius = new Thickness(30, 0, 0, 30)
				};
				// Set as a dynamic resource so the row background follows later changes to
				// PrimaryColor.
				border.SetDynamicResource(SfBorder.BackgroundColorProperty, "PrimaryColor");

				var container = new Grid();
				container.Children.Add(new SfGradientView {
					Style = (Style)FindResource("GradientViewStyle")
				});

				var buttons = new Grid {
					Padding = new Thickness(15, 0),
					ColumnSpacing = 14,
					VerticalOptions = LayoutOptions.Center
				};
				// Three auto-width columns, one per button, indexed 0 to 2 below.
				buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				buttons.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				buttons.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				buttons.Children.Add(CreateSwipeButton("BindingContext.MakeVoiceCallCommand", "PhoneFill", 0));
				buttons.Children.Add(CreateSwipeButton("BindingContext.MakeVideoCallCommand", "Video", 1));
				buttons.Children.Add(CreateSwipeButton("BindingContext.ShowSettingsCommand", "Settings", 2));

				container.Children.Add(buttons);
				border.Content = container;
				return border;
			});
		}

		SfButton CreateSwipeButton(string commandPath, string iconKey, int column) {
			var button = new SfButton {
				Style = (Style)FindResource("SwipeTemplateBorderStyle"),
				Content = new Label {
					Style = (Style)FindResource("SwipeTemplateButtonStyle"),
					Text = (string)FindResource(iconKey)
				}
			};
			Grid.SetColumn(button, column);
			// The binding source is the list view, not the row, so the path reaches the page's
			// view model through its BindingContext; a row's own context is a single student.
			button.SetBinding(SfButton.CommandProperty, new Binding(commandPath, source: StudentsListView));
			return button;
		}

		/// <summary>
		/// Looks in the page's resources first and falls back to the application's; a key missing
		/// from both throws from the application dictionary.
		/// </summary>
		object FindResource(string key) {
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
