/*
 * Adapts a Java thread that runs the given action to the IThread interface. Start launches it, and
 * Join blocks the caller until the action returns.
 */
using System;
using DevExpress.Mobile.Core.Internal;
using ThreadJ = Java.Lang.Thread;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidThread : IThread {
		private readonly ThreadJ thread;
		public DroidThread(Action action) {
			thread = new ThreadJ(action);
		}
		public void Start() {
			thread.Start();
		}
		public void Join() {
			thread.Join();
		}
	}
}
