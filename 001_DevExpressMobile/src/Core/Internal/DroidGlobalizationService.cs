/*
 * Exposes the calling thread's formatting and UI cultures for reading and writing, and builds a
 * culture from the Android default locale.
 */
using System;
using System.Globalization;
using System.Threading;
using DevExpress.Mobile.Core.Internal;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidGlobalizationService : IGlobalizationService {
		public CultureInfo CurrentCulture {
			// Both the getter and the setter act on the current thread only, so other threads keep
			// their own culture.
			get { return Thread.CurrentThread.CurrentCulture; }
			set { Thread.CurrentThread.CurrentCulture = value; }
		}
		public CultureInfo CurrentUICulture {
			get { return Thread.CurrentThread.CurrentUICulture; }
			set { Thread.CurrentThread.CurrentUICulture = value; }
		}
		public CultureInfo CurrentOSCulture {
			get {
				var androidLocale = Java.Util.Locale.Default;
				// The BCP 47 tag, as in en-US or zh-Hans-CN, is what .NET culture names use.
				var cultureName = androidLocale.ToLanguageTag();
				// If the tag is not recognised, the CultureInfo constructor throws
				// CultureNotFoundException.
				return new CultureInfo(cultureName);
			}
		}
	}
}
