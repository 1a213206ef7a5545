/*
 * Renders an adorner Forms view on Android and decides whether it swallows touches.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Text;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Internal.Grid;
using DevExpress.Mobile.DataGrid.Native;

namespace DevExpress.Mobile.DataGrid.Android {
	public class AdornerViewRenderer : VisualElementRenderer<Xamarin.Forms.View> {
		public AdornerViewRenderer(Context context) : base(context) {
		}
		public override bool OnTouchEvent(MotionEvent e) {
			// Returning true consumes the touch, so views beneath never receive it. With no
			// element, or with InputTransparent set, false lets the touch pass through.
			return Element != null && !Element.InputTransparent;
		}
	}
}
