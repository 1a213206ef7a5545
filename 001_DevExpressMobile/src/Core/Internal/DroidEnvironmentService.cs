/*
 * Reports the platform name as Android and derives the screen DPI from Android's display density.
 */
using System;
using DevExpress.Mobile.Core.Internal;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidEnvironmentService : IEnvironmentService {
		public string OperatingSystemName { get { return "Android"; } }
		public int ScreenDpi {
			get {
				var appDensity = Android.App.Application.Context.Resources.DisplayMetrics.Density;
				// Density is relative to a 160 dpi baseline, so a density of 2.625 gives 420.
				return (int)Math.Round(appDensity * 160);
			}
		}
	}
}
