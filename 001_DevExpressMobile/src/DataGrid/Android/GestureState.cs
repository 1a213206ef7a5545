/*
 * The phase a continuous scale or drag gesture is in.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	public enum GestureState {
		Began,
		Changed,
		Ended
	}
}
