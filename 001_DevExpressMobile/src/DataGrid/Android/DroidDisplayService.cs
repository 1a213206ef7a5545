/*
 * Converts a size by dividing it by the application context's display density and truncating
 * toward zero; at density 3.0, a value of 100 becomes 33.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using System;

	using Java.Lang;

	using global::Android.App;
	using global::Android.OS;
	using global::Android.Runtime;

	using Xamarin.Forms;
	using Xamarin.Forms.Platform.Android;

	using DevExpress.Mobile.Core;

	internal class DroidDisplayService : Java.Lang.Object, IDisplayService {
		#region IDisplayService
		public int ConvertToNativeSize(int value) {
			float displayDensity = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
			return (int)(value / displayDensity);
		}
		#endregion
	}
}
