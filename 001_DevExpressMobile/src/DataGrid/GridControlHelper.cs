namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// The grid reads platform services from GlobalServices only after the platform layer has flagged them as ready.
	/// </summary>
	public static class GridControlHelper {
		public static bool IsPlatformInitialized { get; private set; }
		public static void SetPlatformInitialized(bool value) {
			IsPlatformInitialized = value;
		}
	}
}
