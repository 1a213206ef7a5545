/*
 * Declares interfaces for platform work the shared code calls without knowing the platform:
 * parallel loops, threads and sleeping, OS name and screen DPI, cultures, file streams, opening a
 * file, and a two-way link between Forms views and native content. CreateFileStream takes the
 * library's own FileMode, FileAccess and FileShare structs, which convert implicitly to and from
 * their System.IO forms.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace DevExpress.Mobile.Core.Internal {
	public interface IParallelService {
		void Invoke(params Action[] actions);
		/// <summary>
		/// partial receives a range as a pair of ints together with a TLocal and returns a TLocal;
		/// init produces a TLocal, and final receives one.
		/// </summary>
		void ForEach<TLocal>(int fromInclusive, int toExclusive, int rangeSize, Func<TLocal> init, Func<Tuple<int, int>, TLocal, TLocal> partial, Action<TLocal> final);
	}
	public interface IThread {
		void Start();
		void Join();
	}
	public interface IThreadFactoryService {
		IThread CreateThread(Action action);
		int GetCurrentThreadId();
		void Sleep(int milliseconds);
	}
	public interface IEnvironmentService {
		string OperatingSystemName { get; }
		int ScreenDpi { get; }
	}
	public interface IGlobalizationService {
		CultureInfo CurrentCulture { get; set; }
		CultureInfo CurrentUICulture { get; set; }
		CultureInfo CurrentOSCulture { get; }
	}
	public interface IFileStorageService {
		Stream CreateFileStream(string path, DevExpress.Mobile.IO.FileMode mode, DevExpress.Mobile.IO.FileAccess access, DevExpress.Mobile.IO.FileShare share);
	}
	public interface IShellService {
		bool OpenFile(string path, View view);
	}
	public interface IVisualTreeService {
		T FindNativeContent<T>(View view) where T : class;
		T GetNativeContent<T>(View view) where T : class;
		event EventHandler NativeHierarchyChanged;
		void RegisterNativeContent(View view, object nativeContent);
		void UnregisterNativeContent(View view);
	}
}
