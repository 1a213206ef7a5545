/*
 * A view holding a nullable date; DXDateEditorRenderer draws it on Android.
 */
using System;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public class DXDateEditor : View {
		public DateTime? Date { get; set; }
	}
}
