/*
 * Declares platform services for console output, native size conversion and path handling.
 */
namespace DevExpress.Mobile.Core {
	public interface IConsoleService {
		void Print(string format, params object[] args);
	}
	public interface IDisplayService {
		int ConvertToNativeSize(int value);
	}
	public interface IPathService {
		string GetAbsolutePath(string path);
		void EnsurePathExists(string path);
	}
}
