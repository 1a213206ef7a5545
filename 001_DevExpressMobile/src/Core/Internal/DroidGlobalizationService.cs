using System;
using System.Globalization;
using System.Threading;
using DevExpress.Mobile.Core.Internal;

namespace DevExpress.Mobile.Core.Internal {
	/// <summary>
	/// The culture properties act only on the calling thread.
	/// </summary>
	public class DroidGlobalizationService : IGlobalizationService {
		public CultureInfo CurrentCulture {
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
				// Java locale strings use an underscore, as in en_US, while .NET culture names
				// need en-US.
				var cultureName = androidLocale.ToString().Replace("_", "-");
				return new CultureInfo(cultureName);
			}
		}
	}
}
