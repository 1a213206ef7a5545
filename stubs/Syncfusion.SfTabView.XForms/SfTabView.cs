// Stand-in for the Syncfusion tab view: a layout with a row of tab titles that shows the content of the tab at SelectedIndex.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public int Index { get; set; }
    }

    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SelectionIndicatorSettings), Color.Default);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SelectionIndicatorSettings), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class SfTabItem : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create(nameof(SelectionColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontColorProperty = BindableProperty.Create(nameof(TitleFontColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontFamilyProperty = BindableProperty.Create(nameof(TitleFontFamily), typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize), typeof(double), typeof(SfTabItem), 14d);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color SelectionColor { get => (Color)GetValue(SelectionColorProperty); set => SetValue(SelectionColorProperty, value); }
        public Color TitleFontColor { get => (Color)GetValue(TitleFontColorProperty); set => SetValue(TitleFontColorProperty, value); }
        public string TitleFontFamily { get => (string)GetValue(TitleFontFamilyProperty); set => SetValue(TitleFontFamilyProperty, value); }
        public double TitleFontSize { get => (double)GetValue(TitleFontSizeProperty); set => SetValue(TitleFontSizeProperty, value); }
    }

    [ContentProperty(nameof(Items))]
    public class SfTabView : StackLayout
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfTabView)b).OnSelectedIndexChanged());
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfTabView), null);

        readonly StackLayout header = new StackLayout { Orientation = StackOrientation.Horizontal };

        public SfTabView()
        {
            Children.Add(header);
            Items.CollectionChanged += (s, e) => CreateTabs();
        }

        public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        /// <summary>
        /// This is only stored. No indicator is drawn, unlike Syncfusion's tab view.
        /// </summary>
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        void CreateTabs()
        {
            header.Children.Clear();
            foreach (var child in Children.OfType<SfTabItem>().ToList())
            {
                Children.Remove(child);
            }
            foreach (var item in Items)
            {
                // Headers bind only Title. The item's font and selection colours are ignored here,
                // whereas Syncfusion applies them.
                var title = new Label { BindingContext = item };
                title.SetBinding(Label.TextProperty, nameof(SfTabItem.Title));
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => SelectedIndex = Items.IndexOf(item);
                title.GestureRecognizers.Add(tap);
                header.Children.Add(title);
                Children.Add(item);
            }
            ShowSelected();
        }

        void ShowSelected()
        {
            for (var i = 0; i < Items.Count; i++)
            {
                Items[i].IsVisible = i == SelectedIndex;
            }
        }

        void OnSelectedIndexChanged()
        {
            ShowSelected();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Index = SelectedIndex });
        }
    }
}
