/*
 * Opens a date picker when a DXDateEditor is tapped, by attaching a tap recognizer whose command
 * shows the picker.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.Mobile.DataGrid.Android {
	public class DXDateEditorRenderer : VisualElementRenderer<DXDateEditor> {
		TapGestureRecognizer recogizer;
		public DXDateEditorRenderer(Context context) : base(context) {
		}
		protected override void OnElementChanged(ElementChangedEventArgs<DXDateEditor> e) {
			base.OnElementChanged(e);
			// The field guard keeps repeated element changes from adding a second recognizer.
			if (recogizer == null) {
				recogizer = new TapGestureRecognizer();
				recogizer.Command = new ShowPickerCommand(Element, Context);
				Element.GestureRecognizers.Add(recogizer);
			}
		}
	}
}
