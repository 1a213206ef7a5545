/*
 * Wraps a DataTable as a grid data source. Any other object, including null, yields null, which
 * declines the request.
 */
using System.Data;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Services;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidGridDataSourceFactoryService : IGridDataSourceFactoryService {
		public IGridDataSource TryCreateDataSource(object obj) {
			var dataTable = obj as DataTable;
			if (dataTable == null)
				return null;
			return new DataTableGridDataSource { DataTable = dataTable };
		}
	}
}
