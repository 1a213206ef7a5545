/*
 * Supplies Java-backed threads, the current thread's id and sleeping to shared code.
 */
using System;
using Android.Content;
using DevExpress.Mobile.Core.Internal;
using ThreadJ = Java.Lang.Thread;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidThreadFactoryService : IThreadFactoryService {
		public IThread CreateThread(Action action) {
			return new DroidThread(action);
		}
		public int GetCurrentThreadId() {
			// The Java id is a long, and this cast keeps only its low 32 bits.
			return (int)ThreadJ.CurrentThread().Id;
		}
		public void Sleep(int milliseconds) {
			ThreadJ.Sleep(milliseconds);
		}
	}
}
