/*
 * Lets a view be registered with a delegate for a set of Gesture flags, and defines the data that
 * goes back with each recognized gesture. GestureRecognized takes the gesture and a GestureData
 * whose subclass depends on the gesture. Tap data carries one location. Swipe data carries two
 * points and two velocities. Scale data carries the current and previous spans and a center. Drag
 * data carries a location, a distance and a state. Scale and drag take their phase from the
 * GestureState enum of the Android namespace.
 */
using System;
using Xamarin.Forms;
using GestureState = DevExpress.Mobile.DataGrid.Android.GestureState;

namespace DevExpress.Mobile.Core {
	public interface IGestureRecognizerService {
		void Register(View view, IGestureRecognizerDelegate callbackDelegate, Gesture gestures);
		void RegisterTop(View view, IGestureRecognizerDelegate callbackDelegate, Gesture gestures);
		void Unregister(View view, IGestureRecognizerDelegate callbackDelegate);
		void Unregister(View view);
		void UnregisterAll();
	}
	public interface IGestureRecognizerDelegate {
		bool GestureRecognized(Gesture gesture, GestureData data);
	}
	/// <summary>
	/// The values are flags, so one registration can ask for several gestures: the grid's SwipeLeft
	/// | SwipeRight is 8 + 16 = 24.
	/// </summary>
	[Flags]
	public enum Gesture {
		None = 0,
		Tap = 1,
		DoubleTap = 2,
		LongTap = 4,
		SwipeLeft = 8,
		SwipeRight = 16,
		Scale = 32,
		Drag = 64
	}
	public class GestureData {
		public GestureData(View view) {
			View = view;
		}
		public View View { get; }
	}
	public class TapGestureData : GestureData {
		public TapGestureData(View view, Point location) : base(view) {
			Location = location;
		}
		public Point Location { get; }
	}
	public class SwipeGestureData : GestureData {
		public SwipeGestureData(View view) : base(view) {
		}
		public Point Location1 { get; set; }
		public Point Location2 { get; set; }
		public double VelocityX { get; set; }
		public double VelocityY { get; set; }
	}
	public class ScaleGestureData : GestureData {
		public ScaleGestureData(View view, GestureState state) : base(view) {
			State = state;
		}
		public GestureState State { get; }
		public Point CurrentSpan { get; set; }
		public Point PreviousSpan { get; set; }
		public Point Center { get; set; }
	}
	public class DragGestureData : GestureData {
		public DragGestureData(View view, Point location, double distance, GestureState state) : base(view) {
			Location = location;
			Distance = distance;
			State = state;
		}
		public Point Location { get; }
		public double Distance { get; }
		public GestureState State { get; }
	}
}
