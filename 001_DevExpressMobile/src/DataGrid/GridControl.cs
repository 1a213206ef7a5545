/*
 * Builds the grid as a stack of RowView rows and rebuilds all of them from scratch whenever
 * ItemsSource, Columns or RightSwipeButtons change. Refresh picks a data source and sorts its
 * source indexes into rowIndexes. It then adds a caption row and one RowView per sorted index.
 * When swipe buttons exist, each row gets a hidden button panel in an extra column and is
 * registered for left and right swipes. GestureRecognized turns those swipes into showing or
 * hiding the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Internal.Grid;
using DevExpress.Mobile.DataGrid.Services;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// Shows a caption row, then one row per item of ItemsSource in the order of the sorting columns, with a
	/// cell per column. Once the platform is initialized, the data source comes from the platform's factory
	/// when it accepts ItemsSource (a DataTable on Android), and rows are swiped through its gesture service.
	/// </summary>
	public class GridControl : ContentView, IGestureRecognizerDelegate {
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(GridControl), null, propertyChanged: (bindable, oldValue, newValue) => ((GridControl)bindable).Refresh());
		readonly StackLayout rowsPanel = new StackLayout { Spacing = 0 };
		IGridDataSource dataSource = new ListGridDataSource(new object[0]);
		/// <summary>
		/// rowIndexes[h] is the source index shown at row handle h; the caption row is not counted,
		/// so handle 0 is the first data row.
		/// </summary>
		List<int> rowIndexes = new List<int>();
		public GridControl() {
			Columns.CollectionChanged += (sender, e) => Refresh();
			RightSwipeButtons.CollectionChanged += (sender, e) => Refresh();
			Content = rowsPanel;
		}
		public object ItemsSource {
			get { return GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}
		public bool AllowEditRows { get; set; }
		public bool ColumnsAutoWidth { get; set; }
		public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
		public ObservableCollection<SwipeButtonInfo> RightSwipeButtons { get; } = new ObservableCollection<SwipeButtonInfo>();
		public event EventHandler<SwipeButtonEventArgs> SwipeButtonClick;
		/// <summary>
		/// A row handle is the row's position on screen, after sorting.
		/// </summary>
		public RowData GetRow(int rowHandle) {
			// A handle outside 0 to rowIndexes.Count - 1 makes the list indexer throw.
			return new RowData(dataSource.GetRow(rowIndexes[rowHandle]));
		}
		static T GetPlatformService<T>() where T : class {
			// Until GridControlHelper.SetPlatformInitialized(true) is called this yields null, so
			// Refresh falls back to a list source and registers no gestures.
			return GridControlHelper.IsPlatformInitialized ? GlobalServices.Instance.GetService<T>() : null;
		}
		void Refresh() {
			IGestureRecognizerService gestures = GetPlatformService<IGestureRecognizerService>();
			foreach(RowView row in rowsPanel.Children)
				if(row.SwipePanel != null && gestures != null)
					gestures.Unregister(row, this);
			rowsPanel.Children.Clear();
			IGridDataSourceFactoryService factory = GetPlatformService<IGridDataSourceFactoryService>();
			// A source from the factory wins. Failing that, an IEnumerable ItemsSource is copied
			// into a list source, and anything else, null included, leaves only the caption row.
			dataSource = (factory != null ? factory.TryCreateDataSource(ItemsSource) : null) ?? new ListGridDataSource(ItemsSource as IEnumerable ?? new object[0]);
			// For example, SortIndex 0 on Age and 1 on Name sorts by Age, then by Name; columns
			// left at -1 take no part.
			List<GridColumn> sortColumns = Columns.Where(column => column.SortIndex >= 0).OrderBy(column => column.SortIndex).ToList();
			rowIndexes = Enumerable.Range(0, dataSource.Count).ToList();
			// The sort moves source indexes, not items, so each cell still reads the source by its
			// original index.
			rowIndexes.Sort((x, y) => CompareRows(sortColumns, x, y));
			rowsPanel.Children.Add(CreateRow(Columns.Select(column => (View)new Label { Text = column.Caption, FontAttributes = FontAttributes.Bold })));
			for(int rowHandle = 0; rowHandle < rowIndexes.Count; rowHandle++) {
				int index = rowIndexes[rowHandle];
				RowView row = CreateRow(Columns.Select(column => column.CreateCellView(dataSource, index)));
				rowsPanel.Children.Add(row);
				if(RightSwipeButtons.Count > 0) {
					AddSwipePanel(row, rowHandle);
					if(gestures != null)
						gestures.Register(row, this, Gesture.SwipeLeft | Gesture.SwipeRight);
				}
			}
		}
		int CompareRows(List<GridColumn> sortColumns, int x, int y) {
			foreach(GridColumn column in sortColumns) {
				int result = Comparer<object>.Default.Compare(dataSource.GetValue(x, column.FieldName), dataSource.GetValue(y, column.FieldName));
				if(result != 0)
					return column.SortOrder == ColumnSortOrder.Descending ? -result : result;
			}
			// When every key ties, rows fall back to source order, so equal rows keep that order
			// even though List.Sort itself is not stable.
			return x.CompareTo(y);
		}
		RowView CreateRow(IEnumerable<View> cells) {
			RowView row = new RowView { ColumnSpacing = 0 };
			foreach(GridColumn column in Columns)
				row.ColumnDefinitions.Add(new ColumnDefinition { Width = column.Width > 0 ? new GridLength(column.Width) : ColumnsAutoWidth ? GridLength.Star : GridLength.Auto });
			int columnIndex = 0;
			foreach(View cell in cells)
				row.Children.Add(cell, columnIndex++, 0);
			return row;
		}
		void AddSwipePanel(RowView row, int rowHandle) {
			StackLayout swipePanel = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, IsVisible = false };
			foreach(SwipeButtonInfo info in RightSwipeButtons) {
				Button button = new Button { Text = info.ButtonName, BackgroundColor = info.BackgroundColor, WidthRequest = info.Width };
				// info and rowHandle are captured per button, so a click reports the row's sorted
				// position as of this Refresh.
				button.Clicked += (sender, e) => {
					if(SwipeButtonClick != null)
						SwipeButtonClick(this, new SwipeButtonEventArgs(info, rowHandle));
				};
				swipePanel.Children.Add(button);
			}
			row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			row.Children.Add(swipePanel, Columns.Count, 0);
			row.SwipePanel = swipePanel;
		}
		/// <summary>
		/// A left swipe shows the row's swipe buttons and a right swipe hides them.
		/// </summary>
		bool IGestureRecognizerDelegate.GestureRecognized(Gesture gesture, GestureData data) {
			RowView row = data.View as RowView;
			if(row == null || row.SwipePanel == null)
				return false;
			// Only SwipeLeft shows the panel and any other gesture hides it; true is returned
			// whenever the row has a panel.
			row.SwipePanel.IsVisible = gesture == Gesture.SwipeLeft;
			return true;
		}
	}
}
