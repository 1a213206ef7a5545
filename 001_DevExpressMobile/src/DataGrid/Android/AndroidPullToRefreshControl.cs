/*
 * Native pull-to-refresh indicator: a LinearLayout, hidden at first, that holds one horizontal
 * ProgressBar whose drawable is a rounded bar in BarColor. Setting Progress pushes the value into
 * the bar, and setting BarColor rebuilds the drawable.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

namespace DevExpress.Mobile.DataGrid.Android {
	public class AndroidPullToRefreshControl : LinearLayout {
		int progress;
		Color barColor;
		ProgressBar progressBar;
		public int Progress { get { return progress; } set { progress = value; progressBar.Progress = progress; } }
		public Color BarColor { get { return barColor; } set { barColor = value; SetBar(); } }
		public AndroidPullToRefreshControl(Context context) : base(context) {
			Visibility = ViewStates.Invisible;
			progressBar = new ProgressBar(Context, null, global::Android.Resource.Attribute.ProgressBarStyleHorizontal) { LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent, 100) };
			// This must come after progressBar is created, because the Progress setter writes to
			// it.
			Progress = 0;
			SetBar();
			AddView(progressBar);
		}
		public void SetBar() {
			// The eight values give the x and y radii of the four corners, all 5 px.
			float[] outerRadius = new float[8] { 5, 5, 5, 5, 5, 5, 5, 5 };
			var background = new ShapeDrawable(new RoundRectShape(outerRadius, null, null));
			background.Paint.Color = BarColor.ToAndroid();
			float density = Context.Resources.DisplayMetrics.Density;
			// Converts 4 dp to pixels with rounding: a density of 2.0 gives 8.5, which truncates
			// to 8.
			int dp = (int)(density * 4 + 0.5f);
			// Horizontal clipping with centre gravity reveals the bar from the middle outward as
			// the progress level rises.
			ClipDrawable progress = new ClipDrawable(background, GravityFlags.Center, ClipDrawableOrientation.Horizontal);
			progressBar.ProgressDrawable = progress;
			progressBar.LayoutParameters.Height = dp;
		}
	}
}
