/*
 * Implements the console service by passing the format string and arguments to Console.Write,
 * which adds no newline.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using System;

	using global::Android.Content.Res;

	using Xamarin.Forms.Platform.Android;

	using DevExpress.Mobile.Core;

	public class DroidConsoleService : IConsoleService {
		#region IConsoleService
		void IConsoleService.Print(string format, params object[] args) {
			Console.Write(format, args);
		}
		#endregion
	}
}
