/*
 * Declares an empty internal class with no members.
 */
namespace DevExpress.Mobile.DataGrid.Android.Services {
	class IGridDataSourceCreationService {
	}
}
