// Stand-in for the Android application, content, resource and system types that the grid's Android layer calls.
using System;
using System.Globalization;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views.InputMethods;

namespace Android {
	public class Resource {
		public class Attribute {
			public const int ProgressBarStyleHorizontal = 0x01010078;
		}
	}
}

namespace Android.Runtime {
	public interface IJavaObject {
	}
}

namespace Android.Text {
	[Flags]
	public enum InputTypes {
		ClassText = 1
	}
}

namespace Android.App {
	public class Application {
		public static Context Context { get; } = new Context();
	}
	public abstract class AlertDialog : Java.Lang.Object {
		public abstract void Show();
	}
	public class DatePickerDialog : AlertDialog {
		readonly EventHandler<DateSetEventArgs> callBack;
		readonly DateTime date;
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) {
			this.callBack = callBack;
			date = new DateTime(year, monthOfYear + 1, dayOfMonth);
		}
		/// <summary>
		/// The date is read from the console in this stub, unlike Android, which shows a picker on
		/// screen; text that doesn't parse leaves the callback uncalled.
		/// </summary>
		public override void Show() {
			Console.Write("Date [" + date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "]: ");
			DateTime picked;
			if(DateTime.TryParse(Console.ReadLine(), CultureInfo.InvariantCulture, DateTimeStyles.None, out picked))
				callBack(this, new DateSetEventArgs(picked));
		}
		public class DateSetEventArgs : EventArgs {
			public DateSetEventArgs(DateTime date) {
				Date = date;
			}
			public DateTime Date { get; }
		}
	}
}

namespace Android.Content {
	public class Context : Java.Lang.Object {
		public const string InputMethodService = "input_method";
		readonly InputMethodManager inputMethodManager = new InputMethodManager();
		public Resources Resources { get; } = new Resources();
		public string PackageName { get { return System.Reflection.Assembly.GetEntryAssembly().GetName().Name; } }
		/// <summary>
		/// Only the input method service is known here, and any other name gives null, unlike
		/// Android, which returns its other system services.
		/// </summary>
		public Java.Lang.Object GetSystemService(string name) {
			return name == InputMethodService ? inputMethodManager : null;
		}
		/// <summary>
		/// The intent is only printed here, unlike Android, which starts a matching activity or
		/// throws ActivityNotFoundException when none handles it.
		/// </summary>
		public void StartActivity(Intent intent) {
			Console.WriteLine("StartActivity " + intent);
		}
	}
	public class Intent : Java.Lang.Object {
		public const string ActionView = "android.intent.action.VIEW";
		readonly string action;
		Android.Net.Uri data;
		string type;
		ActivityFlags flags;
		public Intent(string action) {
			this.action = action;
		}
		public Intent SetDataAndType(Android.Net.Uri data, string type) {
			this.data = data;
			this.type = type;
			return this;
		}
		public Intent AddFlags(ActivityFlags flags) {
			this.flags |= flags;
			return this;
		}
		public override string ToString() {
			return "Intent { act=" + action + " dat=" + data + " typ=" + type + " flg=0x" + ((int)flags).ToString("x") + " }";
		}
	}
	[Flags]
	public enum ActivityFlags {
		NewTask = 0x10000000
	}
	public class ActivityNotFoundException : Exception {
	}
}

namespace Android.Content.Res {
	public class Resources : Java.Lang.Object {
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
		public ColorStateList GetColorStateList(int id, Theme theme) {
			return new ColorStateList();
		}
		public class Theme : Java.Lang.Object {
		}
	}
	public class ColorStateList : Java.Lang.Object {
	}
}

namespace Android.Net {
	public class Uri : Java.Lang.Object {
		readonly string uriString;
		Uri(string uriString) {
			this.uriString = uriString;
		}
		public static Uri FromFile(Java.IO.File file) {
			return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
		}
		public override string ToString() {
			return uriString;
		}
	}
}

namespace Android.OS {
	public static class Environment {
		public static Java.IO.File ExternalStorageDirectory {
			get { return new Java.IO.File(System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile)); }
		}
	}
}

namespace Android.Util {
	public enum ComplexUnitType {
		Dip = 1,
		Sp = 2
	}
	public class DisplayMetrics : Java.Lang.Object {
		public float Density { get; set; } = 1f;
	}
	public interface IAttributeSet {
	}
}
