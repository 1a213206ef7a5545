/*
 * Wraps System.IO's FileMode, FileAccess and FileShare in structs that convert implicitly both
 * ways. Service signatures can therefore name the library's types while callers pass System.IO
 * values straight in and get them back out.
 */
namespace DevExpress.Mobile.IO {
	/// <summary>
	/// Each option converts both ways to its System.IO counterpart, so it can be handed straight to a FileStream.
	/// </summary>
	public struct FileMode {
		readonly System.IO.FileMode value;
		/// <summary>
		/// The constructor is private, so a value is set only through the implicit conversion from
		/// System.IO.
		/// </summary>
		FileMode(System.IO.FileMode value) {
			this.value = value;
		}
		public static implicit operator FileMode(System.IO.FileMode value) {
			return new FileMode(value);
		}
		public static implicit operator System.IO.FileMode(FileMode mode) {
			return mode.value;
		}
	}
	public struct FileAccess {
		readonly System.IO.FileAccess value;
		FileAccess(System.IO.FileAccess value) {
			this.value = value;
		}
		public static implicit operator FileAccess(System.IO.FileAccess value) {
			return new FileAccess(value);
		}
		public static implicit operator System.IO.FileAccess(FileAccess access) {
			return access.value;
		}
	}
	public struct FileShare {
		readonly System.IO.FileShare value;
		FileShare(System.IO.FileShare value) {
			this.value = value;
		}
		public static implicit operator FileShare(System.IO.FileShare value) {
			return new FileShare(value);
		}
		public static implicit operator System.IO.FileShare(FileShare share) {
			return share.value;
		}
	}
}
