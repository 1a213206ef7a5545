// Stand-in for the Syncfusion picker: a view holding a list of items, the selected one, and an open state for its dialog.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    public enum PickerMode
    {
        Default,
        Dialog,
    }

    /// <summary>
    /// Draws nothing and never opens a dialog when IsOpen turns true; items, colours and footer are
    /// only stored, whereas the Syncfusion picker shows its items in a column or a dialog.
    /// </summary>
    public class SfPicker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfPicker), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfPicker), null, BindingMode.TwoWay);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPicker), false, BindingMode.TwoWay);
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(SfPicker), null);
        public static readonly BindableProperty FooterViewProperty = BindableProperty.Create(nameof(FooterView), typeof(View), typeof(SfPicker), null,
            propertyChanged: (b, o, n) => { if (n is View view) view.Parent = (SfPicker)b; });

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public View FooterView { get => (View)GetValue(FooterViewProperty); set => SetValue(FooterViewProperty, value); }
        public bool ShowFooter { get; set; }
        public bool ShowColumnHeader { get; set; } = true;
        public double PickerWidth { get; set; }
        public PickerMode PickerMode { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public Color HeaderTextColor { get; set; }
        public Color OKButtonBackgroundColor { get; set; }
        public Color OKButtonTextColor { get; set; }
        public Color CancelButtonBackgroundColor { get; set; }
        public Color CancelButtonTextColor { get; set; }
        public Color BorderColor { get; set; }
        public Color SelectedItemTextColor { get; set; }
        public Color UnSelectedItemTextColor { get; set; }
        public Color SelectionBackgroundColor { get; set; }
    }
}
