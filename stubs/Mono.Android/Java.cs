// Stand-in for the Java runtime types (Java.Lang, Java.Util, Java.IO) that the grid's Android layer calls.
using System;

namespace Java.Lang {
	public class Object : global::Android.Runtime.IJavaObject {
		protected virtual void Dispose(bool disposing) {
		}
	}
	public class Thread : Object {
		readonly System.Threading.Thread thread;
		Thread(System.Threading.Thread thread) {
			this.thread = thread;
		}
		public Thread(Action action) : this(new System.Threading.Thread(new System.Threading.ThreadStart(action))) {
		}
		public long Id { get { return thread.ManagedThreadId; } }
		public static Thread CurrentThread() {
			return new Thread(System.Threading.Thread.CurrentThread);
		}
		public void Start() {
			thread.Start();
		}
		public void Join() {
			thread.Join();
		}
		public static void Sleep(long milliseconds) {
			System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(milliseconds));
		}
	}
}

namespace Java.Util {
	public class Locale : Java.Lang.Object {
		readonly string languageTag;
		Locale(string languageTag) {
			this.languageTag = languageTag;
		}
		public static Locale Default { get; set; } = ForLanguageTag(System.Globalization.CultureInfo.CurrentCulture.Name);
		public static Locale ForLanguageTag(string languageTag) {
			return new Locale(languageTag);
		}
		/// <summary>
		/// The tag comes back exactly as given here, unlike Java, which parses it and returns a
		/// normalised form, such as en-US for en-us.
		/// </summary>
		public string ToLanguageTag() {
			return languageTag;
		}
	}
}

namespace Java.IO {
	public class File : Java.Lang.Object {
		public File(string path) {
			AbsolutePath = System.IO.Path.GetFullPath(path);
		}
		public string AbsolutePath { get; }
	}
}
