/*
 * Bridges PullToRefreshView to AndroidPullToRefreshControl. The native control is created when an
 * element is first attached, and later element changes to Progress, Visibility and BarColor are
 * copied to it.
 */
using System;
using System.ComponentModel;
using DevExpress.Mobile.DataGrid.Internal;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using AColor = Android.Graphics.Color;
using Color = Xamarin.Forms.Color;

namespace DevExpress.Mobile.DataGrid.Android {
	public class AndroidPullToRefreshViewRenderer : ViewRenderer<PullToRefreshView, AndroidPullToRefreshControl> {
		Context context;
		public AndroidPullToRefreshViewRenderer(Context context) : base(context) {
			this.context = context;
		}
		protected override void OnElementChanged(ElementChangedEventArgs<PullToRefreshView> e) {
			base.OnElementChanged(e);
			// Skips element swaps and detaching, so a control is built only for the first element.
			if (e.OldElement != null || e.NewElement == null)
				return;
			// Only BarColor is copied at creation. The control starts invisible at progress 0
			// until the element reports a change.
			var nativeControl = new AndroidPullToRefreshControl(context) { BarColor = e.NewElement.BarColor };
			SetNativeControl(nativeControl);
		}
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender, e);
			// Visibility maps false to Invisible rather than Gone, so the hidden bar keeps its
			// layout space.
			if (e.PropertyName == nameof(PullToRefreshView.Progress))
				Control.Progress = Element.Progress;
			else if (e.PropertyName == nameof(PullToRefreshView.Visibility))
				Control.Visibility = Element.Visibility ? ViewStates.Visible : ViewStates.Invisible;
			else if (e.PropertyName == nameof(PullToRefreshView.BarColor))
				Control.BarColor = Element.BarColor;
		}
	}
}
