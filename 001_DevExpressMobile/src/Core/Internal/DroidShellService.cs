/*
 * Asks Android to open a file in another app through a view intent, and reports whether any
 * activity accepted it.
 */
using Android.Content;
using DevExpress.Mobile.Core.Internal;
using Xamarin.Forms;
using Android.App;
using Android.Net;
using JavaFile = Java.IO.File;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidShellService : IShellService {
		public bool OpenFile(string path, View view) {
			var file = new JavaFile(path);
			var intent = new Intent(Intent.ActionView);
			var data = Android.Net.Uri.FromFile(file);
			// The MIME type is fixed, so only apps registered for that spreadsheet type are
			// offered, whatever the file's extension.
			intent = intent.SetDataAndType(data, "application/vnd.ms-excel");
			// NewTask is required because the activity is started from the application context
			// rather than from an Activity.
			intent.AddFlags(ActivityFlags.NewTask);
			try {
				Android.App.Application.Context.StartActivity(intent);
				return true;
			} catch (ActivityNotFoundException) {
				return false;
			}
		}
	}
}
