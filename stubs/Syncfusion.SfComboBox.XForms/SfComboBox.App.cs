// Stand-in for the Syncfusion combo box's drop-down button, custom view and items source, as the app's pages set them.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class DropDownButtonSettings : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(double), typeof(DropDownButtonSettings), -1d);
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(double), typeof(DropDownButtonSettings), -1d);
        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(DropDownButtonSettings), null);

        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
        public View View { get => (View)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
    }

    public partial class SfComboBox
    {
        public static readonly BindableProperty DropDownButtonSettingsProperty = BindableProperty.Create(nameof(DropDownButtonSettings), typeof(DropDownButtonSettings), typeof(SfComboBox), null);
        /// <summary>
        /// CustomView and DropDownButtonSettings are only stored and nothing here draws them,
        /// unlike Syncfusion's SfComboBox, which uses them in its editor.
        /// </summary>
        public static readonly BindableProperty CustomViewProperty = BindableProperty.Create(nameof(CustomView), typeof(View), typeof(SfComboBox), null);

        public DropDownButtonSettings DropDownButtonSettings { get => (DropDownButtonSettings)GetValue(DropDownButtonSettingsProperty); set => SetValue(DropDownButtonSettingsProperty, value); }
        public View CustomView { get => (View)GetValue(CustomViewProperty); set => SetValue(CustomViewProperty, value); }
        public IEnumerable ItemsSource { get => DataSource; set => DataSource = value; }
    }
}
