// Stand-in for the Syncfusion list view: a layout that creates one view per item from ItemTemplate and selects the item tapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        None,
        Single,
        Multiple
    }

    public enum TouchGesture
    {
        Tap
    }

    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; } = new List<object>();
        public IList<object> RemovedItems { get; } = new List<object>();
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; set; }
    }

    public class SfListView : StackLayout, IDisposable
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).CreateItems());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).CreateItems());
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).CreateItems());
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfListView)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView), null);
        /// <summary>
        /// LayoutManager is stored but never read, so a GridLayout's SpanCount does not put items
        /// into columns as in Syncfusion's list view. Here every item is stacked in one column.
        /// </summary>
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create(nameof(LayoutManager), typeof(GridLayout), typeof(SfListView), null);

        bool tapping;

        public SfListView()
        {
            DataSource.Changed += (s, e) => CreateItems();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        public GridLayout LayoutManager { get => (GridLayout)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        /// <summary>
        /// SelectionGesture is never read, and nor are AutoFitMode, ItemSpacing, the sticky flags
        /// or SwipeOffset. Selection always happens on a tap.
        /// </summary>
        public TouchGesture SelectionGesture { get; set; }
        public bool AllowSwiping { get; set; }
        public double SwipeOffset { get; set; }
        public DataTemplate RightSwipeTemplate { get; set; }
        public DataTemplate LeftSwipeTemplate { get; set; }
        public Thickness FocusBorderThickness { get; set; }
        public bool IsStickyHeader { get; set; }
        public bool IsStickyFooter { get; set; }
        public Syncfusion.DataSource.DataSource DataSource { get; } = new Syncfusion.DataSource.DataSource();
        readonly List<object> selectedItems = new List<object>();

        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<QueryItemSizeEventArgs> QueryItemSize;

        public void Dispose()
        {
            if (ItemsSource is INotifyCollectionChanged items)
            {
                items.CollectionChanged -= OnCollectionChanged;
            }
            Children.Clear();
        }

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

        /// <summary>
        /// Every change of source, template or data source rebuilds a view for each item at once.
        /// The header goes inside the first item's container, and a group header inside the first
        /// item of its group, rather than as separate items as in Syncfusion's list view.
        /// </summary>
        void CreateItems()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }
            var items = ItemsSource.Cast<object>().Where(item => DataSource.Filter?.Invoke(item) != false).ToList();
            var descriptor = DataSource.GroupDescriptors.FirstOrDefault();
            var groups = descriptor == null
                ? new[] { new Syncfusion.DataSource.GroupResult(null, items) }
                : items.GroupBy(descriptor.GetKey).Select(g => new Syncfusion.DataSource.GroupResult(g.Key, g.ToList())).ToArray();
            foreach (var group in groups)
            {
                for (var i = 0; i < group.Count; i++)
                {
                    var itemView = new ListViewItem { BindingContext = group.Items[i] };
                    if (Children.Count == 0 && HeaderTemplate != null)
                    {
                        var header = CreateView(HeaderTemplate, null);
                        header.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
                        itemView.Children.Add(header);
                    }
                    if (i == 0 && descriptor != null && GroupHeaderTemplate != null)
                    {
                        itemView.Children.Add(CreateView(GroupHeaderTemplate, group));
                    }
                    AddItem(itemView, group.Items[i]);
                }
            }
        }

        void AddItem(ListViewItem itemView, object item)
        {
            itemView.Children.Add(CreateView(ItemTemplate, item));
            // Swipe views are added hidden and nothing here shows them, whereas Syncfusion's list
            // view reveals them when the item is swiped.
            foreach (var swipeTemplate in new[] { LeftSwipeTemplate, RightSwipeTemplate })
            {
                if (AllowSwiping && swipeTemplate != null)
                {
                    var swipeView = CreateView(swipeTemplate, item);
                    swipeView.IsVisible = false;
                    itemView.Children.Add(swipeView);
                }
            }
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnItemTapped(item);
            itemView.GestureRecognizers.Add(tap);
            var size = new QueryItemSizeEventArgs { ItemSize = ItemSize };
            QueryItemSize?.Invoke(this, size);
            if (size.Handled)
            {
                itemView.HeightRequest = size.ItemSize;
            }
            Children.Add(itemView);
        }

        View CreateView(DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, this);
            }
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : (View)content;
            if (item != null)
            {
                view.BindingContext = item;
                if (content is ViewCell itemCell)
                {
                    itemCell.BindingContext = item;
                    Xamarin.Forms.Internals.NameScope.SetNameScope(view, Xamarin.Forms.Internals.NameScope.GetNameScope(itemCell));
                }
            }
            return view;
        }

        void OnItemTapped(object item)
        {
            ItemTapped?.Invoke(this, new ItemTappedEventArgs { ItemData = item });
            if (TapCommand?.CanExecute(item) == true)
            {
                TapCommand.Execute(item);
            }
            if (SelectionMode == SelectionMode.None)
            {
                return;
            }
            var args = new ItemSelectionChangedEventArgs();
            if (SelectionMode == SelectionMode.Multiple)
            {
                if (selectedItems.Remove(item))
                {
                    args.RemovedItems.Add(item);
                }
                else
                {
                    selectedItems.Add(item);
                    args.AddedItems.Add(item);
                }
            }
            else
            {
                if (SelectedItem != null)
                {
                    args.RemovedItems.Add(SelectedItem);
                }
                args.AddedItems.Add(item);
                selectedItems.Clear();
                selectedItems.Add(item);
            }
            tapping = true;
            SelectedItem = selectedItems.LastOrDefault();
            tapping = false;
            SelectionChanged?.Invoke(this, args);
        }

        void OnSelectedItemChanged(object oldItem, object newItem)
        {
            if (tapping)
            {
                return;
            }
            var args = new ItemSelectionChangedEventArgs();
            if (oldItem != null)
            {
                selectedItems.Remove(oldItem);
                args.RemovedItems.Add(oldItem);
            }
            if (newItem != null)
            {
                selectedItems.Add(newItem);
                args.AddedItems.Add(newItem);
            }
            SelectionChanged?.Invoke(this, args);
        }
    }
}
