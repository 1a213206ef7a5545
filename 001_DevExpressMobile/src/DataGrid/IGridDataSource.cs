namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// Rows by source index, and a row's value by field name.
	/// </summary>
	public interface IGridDataSource {
		int Count { get; }
		object GetRow(int index);
		object GetValue(int index, string fieldName);
	}
}
