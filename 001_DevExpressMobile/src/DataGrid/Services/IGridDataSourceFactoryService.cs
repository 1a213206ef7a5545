/*
 * GridControl falls back to a list source when TryCreateDataSource returns null.
 */
namespace DevExpress.Mobile.DataGrid.Services {
	public interface IGridDataSourceFactoryService {
		IGridDataSource TryCreateDataSource(object obj);
	}
}
