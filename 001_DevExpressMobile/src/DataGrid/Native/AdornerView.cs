using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Native {
	/// <summary>
	/// An overlay drawn over the grid; it takes touches unless it is InputTransparent.
	/// </summary>
	public class AdornerView : View {
	}
}
