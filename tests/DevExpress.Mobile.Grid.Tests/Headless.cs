using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GridTests {
	/// <summary>
	/// The tests share static state: Device.PlatformServices, Console, display density,
	/// GlobalServices and the theme. That is why the assembly turns off parallel test runs.
	/// </summary>
	class PlatformServicesMock : IPlatformServices {
		/// <summary>
		/// This runs when the module loads, so Xamarin.Forms has platform services before any test
		/// creates an element.
		/// </summary>
		[ModuleInitializer]
		internal static void Install() {
			Device.PlatformServices = new PlatformServicesMock();
		}
		public bool IsInvokeRequired { get { return false; } }
		public string RuntimePlatform { get { return Device.Android; } }
		public OSAppTheme RequestedTheme { get { return OSAppTheme.Unspecified; } }
		/// <summary>
		/// The action runs inline, so main-thread work is finished before the next assert.
		/// </summary>
		public void BeginInvokeOnMainThread(Action action) { action(); }
		public Ticker CreateTicker() { throw new NotSupportedException(); }
		public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
		public string GetHash(string input) { return input; }
		public string GetMD5Hash(string input) { return input; }
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { return 14; }
		public Color GetNamedColor(string name) { return Color.Default; }
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotSupportedException(); }
		public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotSupportedException(); }
		public void OpenUriAction(Uri uri) { }
		public void StartTimer(TimeSpan interval, Func<bool> callback) { }
		public void QuitApplication() { }
		/// <summary>
		/// Every view measures 100 by 20, whatever the constraints.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { return new SizeRequest(new Size(100, 20)); }
	}
	static class ConsoleIO {
		/// <summary>
		/// This swaps the global console streams. The finally block puts them back even when the
		/// action throws, in which case the exception propagates and nothing is returned.
		/// </summary>
		public static string Run(string input, Action action) {
			TextReader stdin = Console.In;
			TextWriter stdout = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetIn(new StringReader(input));
			Console.SetOut(output);
			try {
				action();
			} finally {
				Console.SetIn(stdin);
				Console.SetOut(stdout);
			}
			return output.ToString();
		}
	}
}
