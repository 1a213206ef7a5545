/*
 * Builds absolute paths under the app's files folder on external storage,
 * Android/data/<package>/files, and creates a path's parent directory when it has one;
 * Path.Combine returns a rooted path argument unchanged.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using System;
	using System.IO;

	using global::Android.App;
	using global::Android.OS;

	using DevExpress.Mobile.Core;

	public class DroidPathService : IPathService {
		#region IPathService
		public string GetAbsolutePath(string path) {
			string folder = Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android/data/" + Application.Context.PackageName + "/files");
			return Path.Combine(folder, path);
		}
		public void EnsurePathExists(string path) {
			string directoryName = Path.GetDirectoryName(path);
			if(directoryName != null)
				Directory.CreateDirectory(directoryName);
		}
		#endregion
	}
}
