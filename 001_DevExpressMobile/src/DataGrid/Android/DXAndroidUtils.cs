/*
 * Converts between Android pixels and device-independent points by dividing or multiplying by the
 * view's display density; at density 2.0, 300 pixels become 150 points and back.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using global::Android.Views;
	using global::Android.Content.Res;

	using Xamarin.Forms;

	using View = global::Android.Views.View;

	public static class DXAndroidUtils {
		public static double PixelToDevicePoints(View view, double value) {
			Resources resourses = view.Resources;
			return value / resourses.DisplayMetrics.Density;
		}
		public static double DevicePointsToPixel(View view, double value) {
			Resources resourses = view.Resources;
			return value * resourses.DisplayMetrics.Density;
		}
		public static Point PixelToDevicePoints(View view, double x, double y) {
			return new Point(PixelToDevicePoints(view, x), PixelToDevicePoints(view, y));
		}
	}
}
