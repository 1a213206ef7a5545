/*
 * Describes grid columns and the small data types the grid hands around. Each column builds one
 * cell view from a data source and a source index. A TextColumn shows its field's value as text in
 * a Label. A TemplateColumn creates its DisplayTemplate content and binds it to a CellData whose
 * Source is the whole row. SortIndex starts at -1, so a new column does not sort.
 */
using System;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public enum ColumnSortOrder {
		Ascending,
		Descending
	}
	/// <summary>
	/// A column with a SortIndex of 0 or more sorts the rows; lower indexes sort first.
	/// </summary>
	public abstract class GridColumn {
		public string FieldName { get; set; }
		public string Caption { get; set; }
		public bool IsReadOnly { get; set; }
		public ColumnSortOrder SortOrder { get; set; }
		public int SortIndex { get; set; } = -1;
		public double Width { get; set; }
		internal abstract View CreateCellView(IGridDataSource source, int index);
	}
	public class TextColumn : GridColumn {
		internal override View CreateCellView(IGridDataSource source, int index) {
			// Convert.ToString returns an empty string for null, so a missing field shows as an
			// empty label.
			return new Label { Text = Convert.ToString(source.GetValue(index, FieldName)) };
		}
	}
	public class TemplateColumn : GridColumn {
		public DataTemplate DisplayTemplate { get; set; }
		internal override View CreateCellView(IGridDataSource source, int index) {
			View view = (View)DisplayTemplate.CreateContent();
			view.BindingContext = new CellData { Source = source.GetRow(index) };
			return view;
		}
	}
	public class CellData {
		public object Source { get; set; }
	}
	public class RowData {
		public RowData(object dataObject) {
			DataObject = dataObject;
		}
		public object DataObject { get; }
	}
	public class SwipeButtonInfo {
		public string ButtonName { get; set; }
		public Color BackgroundColor { get; set; }
		public double Width { get; set; }
	}
	public class SwipeButtonEventArgs : EventArgs {
		public SwipeButtonEventArgs(SwipeButtonInfo buttonInfo, int rowHandle) {
			ButtonInfo = buttonInfo;
			RowHandle = rowHandle;
		}
		public SwipeButtonInfo ButtonInfo { get; }
		public int RowHandle { get; }
	}
}
