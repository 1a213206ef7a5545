// Stand-in for the Syncfusion combo box: a view over a list of items with a selected index, item and value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public class SfComboBoxItem
    {
        public SfComboBoxItem()
        {
        }

        public SfComboBoxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString() => Text;
    }

    public partial class SfComboBox : View
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).SelectedIndex = -1);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfComboBox), -1,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnSelectedIndexChanged());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => { var c = (SfComboBox)b; c.SelectedIndex = c.Items.IndexOf(n); });
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfComboBox)b).OnSelectedValueChanged(n));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfComboBox), null);
        public static readonly BindableProperty ComboBoxSourceProperty = BindableProperty.Create(nameof(ComboBoxSource), typeof(IList<string>), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).DataSource = (IList<string>)n);
        /// <summary>
        /// Opening only raises DropDownOpen. No list appears here, whereas Syncfusion's SfComboBox
        /// shows its items in a drop-down.
        /// </summary>
        public static readonly BindableProperty IsDropDownOpenProperty = BindableProperty.Create(nameof(IsDropDownOpen), typeof(bool), typeof(SfComboBox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => { if ((bool)n) ((SfComboBox)b).DropDownOpen?.Invoke(b, EventArgs.Empty); });

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public IList<string> ComboBoxSource { get => (IList<string>)GetValue(ComboBoxSourceProperty); set => SetValue(ComboBoxSourceProperty, value); }
        public bool IsDropDownOpen { get => (bool)GetValue(IsDropDownOpenProperty); set => SetValue(IsDropDownOpenProperty, value); }
        /// <summary>
        /// Only DisplayMemberPath and SelectedValuePath feed the selection logic below. Watermark
        /// through ShowBorder are only stored, since this view draws no editor or drop-down, unlike
        /// Syncfusion's SfComboBox.
        /// </summary>
        public string DisplayMemberPath { get; set; }
        public string SelectedValuePath { get; set; }
        public string Watermark { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public Color TextColor { get; set; }
        public double TextSize { get; set; }
        public string FontFamily { get; set; }
        public Color DropDownBackgroundColor { get; set; }
        public Color DropDownTextColor { get; set; }
        public Color SelectedDropDownItemColor { get; set; }
        public double DropDownCornerRadius { get; set; }
        public double DropDownWidth { get; set; }
        public bool IsSelectedItemsVisibleInDropDown { get; set; }
        public bool ShowBorder { get; set; } = true;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler DropDownOpen;

        List<object> Items => DataSource?.Cast<object>().ToList() ?? new List<object>();

        string DisplayText(object item) => Member(item, DisplayMemberPath)?.ToString();

        static object Member(object item, string path) =>
            item == null || string.IsNullOrEmpty(path) ? item : item.GetType().GetProperty(path)?.GetValue(item) ?? item.GetType().GetField(path)?.GetValue(item);

        void OnSelectedIndexChanged()
        {
            var items = Items;
            var item = SelectedIndex >= 0 && SelectedIndex < items.Count ? items[SelectedIndex] : null;
            SelectedItem = item;
            SelectedValue = Member(item, SelectedValuePath);
            if (item != null)
            {
                Text = DisplayText(item);
            }
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Value = item });
        }

        void OnSelectedValueChanged(object value)
        {
            var items = Items;
            var index = items.FindIndex(i => Equals(Member(i, SelectedValuePath)?.ToString(), value?.ToString()));
            if (value != null && index != SelectedIndex && (index >= 0 || SelectedIndex < 0))
            {
                SelectedIndex = index;
            }
        }
    }
}
