/*
 * Opens files for the shared file-storage interface by passing the path, mode, access and share
 * arguments straight to a System.IO FileStream.
 */
using System.IO;
using DevExpress.Mobile.Core.Internal;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidFileStorageService : IFileStorageService {
		public Stream CreateFileStream(string path, DevExpress.Mobile.IO.FileMode mode, DevExpress.Mobile.IO.FileAccess access, DevExpress.Mobile.IO.FileShare share) {
			return new FileStream(path, mode, access, share);
		}
	}
}
