/*
 * Two IGridDataSource implementations that read rows by source index. One wraps a DataTable's rows
 * and looks values up by column name. The other keeps a list built from any IEnumerable and looks
 * values up by reflection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class DataTableGridDataSource : IGridDataSource {
		public DataTable DataTable { get; set; }
		public int Count { get { return DataTable.Rows.Count; } }
		public object GetRow(int index) {
			return DataTable.Rows[index];
		}
		public object GetValue(int index, string fieldName) {
			return DataTable.Rows[index][fieldName];
		}
	}
	/// <summary>
	/// Reads a field from the public property of the same name; a missing property gives null.
	/// </summary>
	public class ListGridDataSource : IGridDataSource {
		readonly List<object> items;
		public ListGridDataSource(IEnumerable items) {
			// The items are copied once here, so later changes to the enumerable go unseen until a
			// new source is built.
			this.items = items.Cast<object>().ToList();
		}
		public int Count { get { return items.Count; } }
		public object GetRow(int index) {
			return items[index];
		}
		public object GetValue(int index, string fieldName) {
			object row = items[index];
			PropertyInfo property = row == null ? null : row.GetType().GetProperty(fieldName);
			return property == null ? null : property.GetValue(row);
		}
	}
}
