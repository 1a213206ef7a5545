// Stand-in for the Syncfusion rotator: a layout that creates one view per item from ItemTemplate and shows the one at SelectedIndex; its items bind again once the page is put on screen.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfRotator.XForms
{
    public enum DotsPlacement
    {
        Default
    }

    public enum NavigationDirection
    {
        Horizontal
    }

    public class SfRotator : StackLayout
    {
        Element page;

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfRotator), null,
            propertyChanged: (b, o, n) => ((SfRotator)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfRotator), null,
            propertyChanged: (b, o, n) => ((SfRotator)b).CreateItems());
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfRotator), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfRotator)b).ShowSelected());
        /// <summary>
        /// EnableLooping, EnableSwiping, DotPlacement and NavigationDirection are stored only: the
        /// stub has no swipe and no dots and changes view only when SelectedIndex is set, whereas
        /// Syncfusion's rotator lets the user swipe between items and shows navigation dots.
        /// </summary>
        public static readonly BindableProperty EnableLoopingProperty = BindableProperty.Create(nameof(EnableLooping), typeof(bool), typeof(SfRotator), true);
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfRotator), true);
        public static readonly BindableProperty DotPlacementProperty = BindableProperty.Create(nameof(DotPlacement), typeof(DotsPlacement), typeof(SfRotator), DotsPlacement.Default);
        public static readonly BindableProperty NavigationDirectionProperty = BindableProperty.Create(nameof(NavigationDirection), typeof(NavigationDirection), typeof(SfRotator), NavigationDirection.Horizontal);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public bool EnableLooping { get => (bool)GetValue(EnableLoopingProperty); set => SetValue(EnableLoopingProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public DotsPlacement DotPlacement { get => (DotsPlacement)GetValue(DotPlacementProperty); set => SetValue(DotPlacementProperty, value); }
        public NavigationDirection NavigationDirection { get => (NavigationDirection)GetValue(NavigationDirectionProperty); set => SetValue(NavigationDirectionProperty, value); }

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= OnCollectionChanged;
            }
            if (newItems != null)
            {
                newItems.CollectionChanged += OnCollectionChanged;
            }
            CreateItems();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => CreateItems();

        void CreateItems()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }
            foreach (var item in ItemsSource.Cast<object>().ToList())
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                var view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                Children.Add(view);
            }
            ShowSelected();
            WatchPage();
        }

        void WatchPage()
        {
            if (page != null)
            {
                page.PropertyChanged -= OnPagePropertyChanged;
            }
            page = this.Parent;
            while (page?.Parent != null)
            {
                page = page.Parent;
            }
            if (page != null)
            {
                page.PropertyChanged += OnPagePropertyChanged;
            }
        }

        void OnPagePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Parent))
            {
                return;
            }
            foreach (var view in Children)
            {
                var item = view.BindingContext;
                view.BindingContext = null;
                view.BindingContext = item;
            }
            WatchPage();
        }

        void ShowSelected()
        {
            for (var i = 0; i < Children.Count; i++)
            {
                Children[i].IsVisible = i == SelectedIndex;
            }
        }
    }
}
