// Stand-in for the Syncfusion data grid: a layout with one row view per ItemsSource item, holding a cell per visible column; tapping a row raises GridTapped and selects it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum SelectionMode
    {
        None,
        Single,
        SingleDeselect
    }

    public enum ColumnSizer
    {
        None,
        Auto,
        Star,
        SizeToHeader,
        SizeToCells,
        LastColumnFill
    }

    public class DataGridStyle
    {
        public virtual Color GetHeaderBackgroundColor() => Color.Default;

        public virtual Color GetHeaderForegroundColor() => Color.Default;

        public virtual Color GetSelectionBackgroundColor() => Color.Default;
    }

    public class GridSelectionChangedEventArgs : EventArgs
    {
    }

    public class GridTappedEventArgs : EventArgs
    {
    }

    public class GridColumnSizer
    {
        readonly SfDataGrid grid;

        internal GridColumnSizer(SfDataGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// canRefreshGrid is ignored and the whole grid is rebuilt every time, with no column
        /// widths worked out, unlike Syncfusion, which recalculates column widths.
        /// </summary>
        public void Refresh(bool canRefreshGrid) => grid.Refresh();
    }

    public class SfDataGrid : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfDataGrid), null,
            propertyChanged: (b, o, n) => ((SfDataGrid)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfDataGrid), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfDataGrid)b).OnSelectedItemChanged());
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfDataGrid), SelectionMode.Single);
        public static readonly BindableProperty ColumnSizerProperty = BindableProperty.Create(nameof(ColumnSizer), typeof(ColumnSizer), typeof(SfDataGrid), ColumnSizer.None);
        /// <summary>
        /// Stored only: the stub offers no editing, whereas Syncfusion allows cell editing when
        /// this is true.
        /// </summary>
        public static readonly BindableProperty AllowEditingProperty = BindableProperty.Create(nameof(AllowEditing), typeof(bool), typeof(SfDataGrid), false);
        /// <summary>
        /// Defaults to true as in Syncfusion, but the stub never creates columns from the items'
        /// properties, so an empty Columns collection gives rows with no cells.
        /// </summary>
        public static readonly BindableProperty AutoGenerateColumnsProperty = BindableProperty.Create(nameof(AutoGenerateColumns), typeof(bool), typeof(SfDataGrid), true);
        public static readonly BindableProperty GridStyleProperty = BindableProperty.Create(nameof(GridStyle), typeof(DataGridStyle), typeof(SfDataGrid), new DataGridStyle(),
            propertyChanged: (b, o, n) => ((SfDataGrid)b).Refresh());
        /// <summary>
        /// AllowGroupExpandCollapse and AutoExpandGroups are never read, since the stub draws no
        /// group rows to expand or collapse.
        /// </summary>
        public static readonly BindableProperty AllowGroupExpandCollapseProperty = BindableProperty.Create(nameof(AllowGroupExpandCollapse), typeof(bool), typeof(SfDataGrid), false);
        public static readonly BindableProperty AutoExpandGroupsProperty = BindableProperty.Create(nameof(AutoExpandGroups), typeof(bool), typeof(SfDataGrid), true);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(double), typeof(SfDataGrid), -1d);

        public SfDataGrid()
        {
            GridColumnSizer = new GridColumnSizer(this);
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (var column in Columns)
                {
                    column.Grid = this;
                }
                Refresh();
            };
            GroupColumnDescriptions.CollectionChanged += (s, e) => Refresh();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public ColumnSizer ColumnSizer { get => (ColumnSizer)GetValue(ColumnSizerProperty); set => SetValue(ColumnSizerProperty, value); }
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }
        public bool AutoGenerateColumns { get => (bool)GetValue(AutoGenerateColumnsProperty); set => SetValue(AutoGenerateColumnsProperty, value); }
        public DataGridStyle GridStyle { get => (DataGridStyle)GetValue(GridStyleProperty); set => SetValue(GridStyleProperty, value); }
        public bool AllowGroupExpandCollapse { get => (bool)GetValue(AllowGroupExpandCollapseProperty); set => SetValue(AllowGroupExpandCollapseProperty, value); }
        public bool AutoExpandGroups { get => (bool)GetValue(AutoExpandGroupsProperty); set => SetValue(AutoExpandGroupsProperty, value); }
        public double RowHeight { get => (double)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public ObservableCollection<GroupColumnDescription> GroupColumnDescriptions { get; } = new ObservableCollection<GroupColumnDescription>();
        public ObservableCollection<GridTableSummaryRow> TableSummaryRows { get; } = new ObservableCollection<GridTableSummaryRow>();
        public GridColumnSizer GridColumnSizer { get; }

        public event EventHandler<GridSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<GridTappedEventArgs> GridTapped;

        /// <summary>
        /// Only data rows are built here: no header row shows HeaderText, TableSummaryRows are
        /// never drawn, and grouping only orders rows by the first group column's key with no
        /// caption rows, unlike the Syncfusion grid, which shows all three.
        /// </summary>
        public void Refresh()
        {
            Children.Clear();
            var columns = Columns.Where(c => !c.IsHidden).ToList();
            var items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var group = GroupColumnDescriptions.FirstOrDefault();
            var rows = group == null ? items : items.GroupBy(item => Binder.Value(item, group.ColumnName)).SelectMany(g => g).ToList();
            rows.ForEach(item => AddRow(item, columns));
        }

        void AddRow(object item, List<GridColumn> columns)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, BindingContext = item };
            if (SelectedItem != null && Equals(item, SelectedItem))
            {
                row.BackgroundColor = (GridStyle ?? new DataGridStyle()).GetSelectionBackgroundColor();
            }
            if (RowHeight >= 0)
            {
                row.HeightRequest = RowHeight;
            }
            foreach (var column in columns)
            {
                row.Children.Add(column.ApplyWidth(column.CreateCell()));
            }
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnRowTapped(item);
            row.GestureRecognizers.Add(tap);
            Children.Add(row);
        }

        void OnRowTapped(object item)
        {
            GridTapped?.Invoke(this, new GridTappedEventArgs());
            if (SelectionMode == SelectionMode.SingleDeselect && Equals(SelectedItem, item))
            {
                SelectedItem = null;
            }
            else if (SelectionMode != SelectionMode.None)
            {
                SelectedItem = item;
            }
        }

        void OnSelectedItemChanged()
        {
            var selection = (GridStyle ?? new DataGridStyle()).GetSelectionBackgroundColor();
            foreach (var row in Children)
            {
                row.BackgroundColor = Equals(row.BindingContext, SelectedItem) ? selection : Color.Default;
            }
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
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
            Refresh();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();
    }

    static class Binder
    {
        internal static object Value(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return item;
            }
            var type = item.GetType();
            return type.GetProperty(path)?.GetValue(item) ?? type.GetField(path)?.GetValue(item);
        }
    }
}
