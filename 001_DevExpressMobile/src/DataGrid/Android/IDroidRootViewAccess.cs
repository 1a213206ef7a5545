namespace DevExpress.Mobile.DataGrid.Android {
	/// <summary>
	/// Gives the native view searched for Forms views that lie outside every registered grid.
	/// </summary>
	public interface IDroidRootViewAccess {
		global::Android.Views.View RootView { get; }
	}
}
