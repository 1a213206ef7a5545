using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// An overlay that takes every touch, so nothing beneath it can be touched.
	/// </summary>
	public class TouchLockView : BoxView {
	}
}
