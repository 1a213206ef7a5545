/*
 * Builds a XAML-defined resource dictionary of styles and, in code, a sort combo box whose items,
 * first selection, "Sort by" caption and drop-down command all come from bindings.
 */
using Syncfusion.XForms.ComboBox;
using TeachersApp.Behaviors;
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
			this.InitializeComponent();
		}

		private object CreateSortComboBox()
		{
			var comboBox = new SfComboBox
			{
				StyleId = "comboBox",
				Margin = new Thickness(15)
			};
			comboBox.SetBinding(SfComboBox.DataSourceProperty, new Binding("SortOptions"));
			// These bindings have no source, so they resolve against the combo box's
			// BindingContext; the initial selection is the first entry of SortOptions.
			comboBox.SetBinding(SfComboBox.SelectedValueProperty, new Binding("SortOptions[0]"));
			comboBox.Style = FindStyle("SortComboBoxStyle");

			var label = new Label
			{
				Margin = new Thickness(10, 0, 0, 0),
				FontSize = 16,
				Style = FindStyle("LabelStyle")
			};
			// The source is the combo box itself, so choosing "Price" shows "Sort by: Price".
			label.SetBinding(Label.TextProperty, new Binding("SelectedValue", source: comboBox, stringFormat: "Sort by: {0}"));
			label.SetDynamicResource(Label.TextColorProperty, "Gray-900");

			var grid = new Grid();
			grid.Children.Add(label);
			comboBox.SetValue(SfComboBox.CustomViewProperty, grid);

			var dropDownBehavior = new SfComboBoxDropDownBehavior();
			// The behavior, not the combo box, carries the bound SortCommand.
			dropDownBehavior.SetBinding(SfComboBoxDropDownBehavior.CommandProperty, new Binding("SortCommand"));
			comboBox.Behaviors.Add(dropDownBehavior);

			return comboBox;
		}

		private Style FindStyle(string key)
		{
			// This dictionary is searched before the application's resources, so a local key
			// shadows a global one; a non-Style value yields null.
			if (TryGetValue(key, out var value))
			{
				return value as Style;
			}

			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}

			return null;
		}
	}
}
