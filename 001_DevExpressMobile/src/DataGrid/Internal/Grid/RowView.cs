using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal.Grid {
	/// <summary>
	/// One grid row: a cell per column, then the swipe buttons, hidden until the row is swiped left.
	/// </summary>
	public class RowView : Xamarin.Forms.Grid {
		public View SwipePanel { get; set; }
	}
}
