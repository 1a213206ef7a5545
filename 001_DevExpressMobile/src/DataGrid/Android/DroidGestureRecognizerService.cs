/*
 * Turns raw Android touch events into the grid's gesture callbacks. Forms views are registered
 * with a callback and a gesture mask, and each registration is bound to its native view once the
 * visual tree helper can find it, retrying whenever the native hierarchy changes. The bound view
 * gets a touch listener that sends every event to the service's OnTouch, which records the touched
 * view and feeds the drag creator, the scale detector and the plain gesture detector, whose
 * listeners call back into the service. Each recognized gesture goes to the bound registrations of
 * the last touched view whose mask includes it.
 */
namespace DevExpress.Mobile.DataGrid.Android {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using global::Android.App;
	using global::Android.OS;
	using global::Android.Content;
	using global::Android.Views;

	using Xamarin.Forms;
	using Xamarin.Forms.Platform.Android;

	using DevExpress.Mobile.Core;

	using View = global::Android.Views.View;

	/// <summary>
	/// Forwards plain gesture detector callbacks and the bound views' touch events to the owning
	/// service, and keeps the tap that ends a long press from also being reported.
	/// </summary>
	public class CustomSimpleOnGestureListener : GestureDetector.SimpleOnGestureListener, View.IOnTouchListener {

		readonly DroidGestureRecognizerService owner;
		/// <summary>
		/// Set only by OnLongPress and cleared by every other callback except OnSingleTapUp, which
		/// reads it.
		/// </summary>
		bool lastGestureIsLongTap;

		public CustomSimpleOnGestureListener(DroidGestureRecognizerService owner) {
			this.owner = owner;
		}
		public override bool OnDoubleTap(MotionEvent e) {
			lastGestureIsLongTap = false;
			return owner.OnDoubleTap(e);
		}
		public override bool OnSingleTapUp(MotionEvent e) {
			// After a long press the tap-up is not reported, so one press never raises both
			// LongTap and Tap.
			if(lastGestureIsLongTap) return false;
			return owner.OnSingleTapUp(e);
		}
		public override bool OnDown(MotionEvent e) {
			lastGestureIsLongTap = false;
			return owner.OnDown(e);
		}
		bool View.IOnTouchListener.OnTouch(View v, MotionEvent e) {
			return owner.OnTouch(v, e);
		}
		public override bool OnFling(global::Android.Views.MotionEvent e1, global::Android.Views.MotionEvent e2, float velocityX, float velocityY) {
			lastGestureIsLongTap = false;
			return owner.OnFling(e1, e2, velocityX, velocityY);
		}
		public override void OnLongPress(MotionEvent e) {
			lastGestureIsLongTap = true;
			owner.OnLongTap(e);
		}
		public override void OnShowPress(MotionEvent e) {
			lastGestureIsLongTap = false;
			base.OnShowPress(e);
		}
		public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
			lastGestureIsLongTap = false;
			// Feeds the horizontal drag creator but returns the base result, so scrolling is not
			// reported as consumed.
			owner.OnScroll(e1, e2, distanceX, distanceY);
			return base.OnScroll(e1, e2, distanceX, distanceY);
		}
		public override bool OnSingleTapConfirmed(MotionEvent e) {
			lastGestureIsLongTap = false;
			return base.OnSingleTapConfirmed(e);
		}
	}
	/// <summary>
	/// Forwards pinch callbacks to the owning service.
	/// </summary>
	public class CustomSimpleOnScaleGestureListener : ScaleGestureDetector.SimpleOnScaleGestureListener {
		readonly DroidGestureRecognizerService owner;
		public CustomSimpleOnScaleGestureListener(DroidGestureRecognizerService owner) {
			this.owner = owner;
		}
		public override bool OnScaleBegin(ScaleGestureDetector detector) {
			// The non-short-circuit | always runs the owner's handler; the base OnScaleBegin
			// returns true, so the pinch goes on even if no registration handles it.
			return base.OnScaleBegin(detector) | owner.OnScaleBegin(detector);
		}
		public override bool OnScale(ScaleGestureDetector detector) {
			// The base OnScale returns false, so the result is the owner's; when it is false the
			// detector keeps measuring from the last accepted span.
			return base.OnScale(detector) | owner.OnScale(detector);
		}
		public override void OnScaleEnd(ScaleGestureDetector detector) {
			owner.OnScaleEnd(detector);
		}
	}
	public class DroidGestureRecognizerService : IGestureRecognizerService {
		readonly GestureDetector simpleGestureDetector;
		readonly ScaleGestureDetector scaleGestureDetector;

		/// <summary>
		/// Every registration, bound or not; equality is by Forms view and callback, so the gesture
		/// mask never tells entries apart.
		/// </summary>
		readonly List<DelegateLink> links;
		/// <summary>
		/// Registrations currently bound to a native view, one entry per view and registration;
		/// dispatch reads only this list.
		/// </summary>
		readonly List<AttachedLink> attaches;

		readonly VisualTreeHelper visualTreeHelper;

		readonly HorizontelDragGestureCreator horizontalDragGestureCreator;

		CustomSimpleOnGestureListener simpleGestureListener;
		CustomSimpleOnScaleGestureListener scaleGestureListener;

		/// <summary>
		/// Native view that received the latest touch; dispatch, locations and density conversion
		/// read it, and a horizontal drag may retarget it to the drag view.
		/// </summary>
		View lastTouch;

		public DroidGestureRecognizerService(DevExpress.Mobile.Core.Internal.DroidVisualTreeService visualTreeService) {
			links = new List<DelegateLink>();
			attaches = new List<AttachedLink>();
			
			simpleGestureListener = new CustomSimpleOnGestureListener(this);
			simpleGestureDetector = new GestureDetector(simpleGestureListener);
			simpleGestureDetector.SetOnDoubleTapListener(simpleGestureListener);
			
			scaleGestureListener = new CustomSimpleOnScaleGestureListener(this);
			scaleGestureDetector = new ScaleGestureDetector(global::Android.App.Application.Context, scaleGestureListener);

			visualTreeHelper = visualTreeService.VisualTreeHelper;
			// Registrations whose native view was not found yet get bound when the native
			// hierarchy later changes.
			visualTreeService.NativeHierarchyChanged += (sender, e) => ViewHierarchyChanged();

			horizontalDragGestureCreator = new HorizontelDragGestureCreator(this); 
		}

		void IGestureRecognizerService.Register(Xamarin.Forms.View view, IGestureRecognizerDelegate callbackDelegate, Gesture gestures) {
			DelegateLink link = new DelegateLink(view, callbackDelegate, gestures);
			// A second registration of the same view and callback is ignored, even with another
			// gesture mask.
			if(!links.Contains(link)) {
				links.Add(link);
				TryAttachLinks();
			}
		}
		void IGestureRecognizerService.RegisterTop(Xamarin.Forms.View view, IGestureRecognizerDelegate callbackDelegate, Gesture gestures) {
			DelegateLink link = new DelegateLink(view, callbackDelegate, gestures);
			if(!links.Contains(link)) {
				// Puts the link first in the pending list; TryAttachLinks still appends its bound
				// entry after those already bound.
				links.Insert(0, link);
				TryAttachLinks();
			}
		}
		void IGestureRecognizerService.Unregister(Xamarin.Forms.View view, IGestureRecognizerDelegate callbackDelegate) {
			// The mask passed here does not matter because equality ignores it.
			DelegateLink link = new DelegateLink(view, callbackDelegate, Gesture.None);
			links.Remove(link);
			DetachDroidView(visualTreeHelper.FindViewByModel(view), link);
		}
		void IGestureRecognizerService.Unregister(Xamarin.Forms.View view) {
			links.RemoveAll(link => link.View == view);
			// The Invalid sentinel makes DetachDroidView drop every bound entry of the native
			// view.
			DetachDroidView(visualTreeHelper.FindViewByModel(view), DelegateLink.Invalid);
		}

		void IGestureRecognizerService.UnregisterAll()
		{
			// Copied first because DetachDroidView removes entries from attaches during the loop.
			AttachedLink[] currentLinks = attaches.ToArray();
			foreach(AttachedLink link in currentLinks)
				DetachDroidView(link.View, link.Link);

			links.Clear();
		}

		/// <summary>
		/// lastTouch is set before any detector runs, since every callback they trigger reads it.
		/// The scale detector sees every event; the plain detector only sees events while no pinch
		/// is in progress, so a pinch does not also raise taps or flings.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e) {
			lastTouch = v;
			horizontalDragGestureCreator.OnTouch(e);
			bool scaled = scaleGestureDetector.OnTouchEvent(e);
			if(!scaleGestureDetector.IsInProgress)
				return simpleGestureDetector.OnTouchEvent(e);
			return scaled;
		}

		/// <summary>
		/// Returns the Forms view of the first bound entry on the last touched view, or null when
		/// none matches or the view was collected.
		/// </summary>
		private Xamarin.Forms.View GetAffectedView() {
			for(int i = 0; i < attaches.Count; i++) {
				AttachedLink link = attaches[i];
				if(link.View == lastTouch)
					return link.Link.View;
			}
			return null;
		}

		public virtual bool OnDoubleTap(global::Android.Views.MotionEvent e) {
			TapGestureData data = new TapGestureData(GetAffectedView(), GetLocation(e));
			return TouchLinks(Gesture.DoubleTap, data);
		}
		public virtual bool OnSingleTapUp(global::Android.Views.MotionEvent e) {
			TapGestureData data = new TapGestureData(GetAffectedView(), GetLocation(e));
			return TouchLinks(Gesture.Tap, data);
		}
		public virtual bool OnLongTap(global::Android.Views.MotionEvent e) {
			TapGestureData data = new TapGestureData(GetAffectedView(), GetLocation(e));
			return TouchLinks(Gesture.LongTap, data);
		}
		public virtual bool OnDown(MotionEvent e) {
			// For a scroll view renderer the down event may be reported unconsumed, leaving it to
			// the scroll view's own touch handling.
			if (this.lastTouch is ExtendedScrollViewRenderer)
				return false;
			return true;
		}

		SwipeGestureData CreateSwipeGestureData(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) {
			SwipeGestureData data = new SwipeGestureData(GetAffectedView());
			data.Location1 = GetLocation(e1);
			data.Location2 = GetLocation(e2);
			data.VelocityX = velocityX;
			data.VelocityY = velocityY;
			return data;
		}
		public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) {
			try {
				float diffY = e2.GetY() - e1.GetY();
				float diffX = e2.GetX() - e1.GetX();
				// A swipe needs horizontal travel larger than vertical travel, and both horizontal
				// travel and horizontal speed above 100 in pixels and pixels per second; e.g.
				// diffX 150, diffY 40, velocityX 300 gives SwipeRight, and diffX 80 gives nothing.
				if(Math.Abs(diffX) > Math.Abs(diffY)
					&& Math.Abs(diffX) > 100
					&& Math.Abs(velocityX) > 100) {
					if(diffX > 0)
						return OnSwipeRight(CreateSwipeGestureData(e1, e2, velocityX, velocityY));
					return OnSwipeLeft(CreateSwipeGestureData(e1, e2, velocityX, velocityY));
				}
			}
			catch {
			}

			// Reached for non-swipe flings and after any exception, which is swallowed; the fling
			// is then reported as unhandled.
			return false;
		}

		bool OnSwipeRight(SwipeGestureData data) {
			return TouchLinks(Gesture.SwipeRight, data);
		}
		bool OnSwipeLeft(SwipeGestureData data) {
			return TouchLinks(Gesture.SwipeLeft, data);
		}

		/// <summary>
		/// Span and focus values arrive in pixels and are converted with the last touched view's
		/// density.
		/// </summary>
		ScaleGestureData CreateScaleGestureData(ScaleGestureDetector detector, GestureState state) {
			ScaleGestureData scaleData = new ScaleGestureData(GetAffectedView(), state);

			scaleData.CurrentSpan = DXAndroidUtils.PixelToDevicePoints(this.lastTouch, detector.CurrentSpanX, detector.CurrentSpanY);
			scaleData.PreviousSpan = DXAndroidUtils.PixelToDevicePoints(this.lastTouch, detector.PreviousSpanX, detector.PreviousSpanY);
			scaleData.Center = DXAndroidUtils.PixelToDevicePoints(this.lastTouch, detector.FocusX, detector.FocusY);

			return scaleData;
		}

		public bool OnScaleBegin(ScaleGestureDetector detector) {
			ScaleGestureData scaleData = CreateScaleGestureData(detector, GestureState.Began);

			return TouchLinks(Gesture.Scale, scaleData);
		}

		public bool OnScale(ScaleGestureDetector detector) {
			ScaleGestureData scaleData = CreateScaleGestureData(detector, GestureState.Changed);

			return TouchLinks(Gesture.Scale, scaleData);
		}
		
		public void OnScaleEnd(ScaleGestureDetector detector) {
			ScaleGestureData scaleData = CreateScaleGestureData(detector, GestureState.Ended);

			TouchLinks(Gesture.Scale, scaleData);
		}

		delegate bool TouchAction(DelegateLink link);
		/// <summary>
		/// Runs the action for every bound entry on the last touched view without stopping at the
		/// first success; the result is true if any call returned true.
		/// </summary>
		bool TouchLinks(TouchAction action) {
			bool result = false;
			for(int i = 0; i < attaches.Count; i++) {
				AttachedLink link = attaches[i];
				if(link.View == lastTouch)
					result |= action(link.Link);
			}
			return result;
		}
		bool TouchLinks(Gesture gesture, GestureData data) {
			return TouchLinks((DelegateLink link) => {
				// The mask must contain every bit of the gesture; && keeps the callback from
				// running otherwise.
				return (link.Gestures & gesture) == gesture && link.Callback.GestureRecognized(gesture, data);
			});
		}
		/// <summary>
		/// Shifts the event point by the optional pixel offset, converts it to points with
		/// lastTouch's density, and for a scroll view renderer adds its Offset unless
		/// addScrollOffset is false.
		/// </summary>
		Point GetLocation(MotionEvent e, double xDif = 0d, double yDif = 0d, bool addScrollOffset = true) {
			Point touchPoint = new Point(
				DXAndroidUtils.PixelToDevicePoints(this.lastTouch, e.GetX() + xDif),
				DXAndroidUtils.PixelToDevicePoints(this.lastTouch, e.GetY() + yDif)
			);
			ExtendedScrollViewRenderer extendedScrollViewRenderer = this.lastTouch as ExtendedScrollViewRenderer;
			if(extendedScrollViewRenderer != null && addScrollOffset) {
				touchPoint = new Point(touchPoint.X + extendedScrollViewRenderer.Offset.X, touchPoint.Y + extendedScrollViewRenderer.Offset.Y);
			}
			return touchPoint;
		}
		void TryAttachLinks() {
			for(int i = 0; i < links.Count; i++) {
				DelegateLink link = links[i];
				// Find returns default(AttachedLink) when nothing matches, which IsValid reports
				// as not bound.
				AttachedLink attachedLink = attaches.Find((attach) => link.Equals(attach.Link));
				if(!attachedLink.IsValid) {
					// A null result leaves the link pending until the next hierarchy change.
					View droidView = visualTreeHelper.FindViewByModel(link.View);
					AttachDroidView(droidView, link);
				}
			}
		}
		void AttachDroidView(View view, DelegateLink link) {
			if(view != null) {
				// Several registrations on one view share this one listener.
				view.SetOnTouchListener(simpleGestureListener);
				AttachedLink attachedLink = new AttachedLink(view, link);
				attaches.Add(attachedLink);
			}
		}
		void DetachDroidView(View view, DelegateLink link) {
			if(view != null) {
				if(link.Equals(DelegateLink.Invalid)) {
					attaches.RemoveAll((attach) => attach.View == view);
				}
				else {
					AttachedLink attach = new AttachedLink(view, link);
					attaches.Remove(attach);
				}
				// Clears the touch listener only when no other links remain attached to the same
				// view.
				if(!attaches.Exists((attach) => attach.View == view))
					view.SetOnTouchListener(null);
			}
		}
		void ViewHierarchyChanged() {
			TryAttachLinks();
		}
		public void SetNativeGrid(GridControl gridControl, ViewGroup view) {
			visualTreeHelper.RegisterGridControl(gridControl, view);
		}
		public void OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
			horizontalDragGestureCreator.OnScroll(e1, e2, distanceX, distanceY);
		}
		internal void SendHorizontalDragGesture(MotionEvent e , float distance, GestureState state){
			// Looks for a Drag registration on the touched view or on any of its ancestors.
			AttachedLink dragLink = GetDragAttachedLink(lastTouch);

			if(!object.Equals(dragLink, AttachedLink.Invalid)) {
				Point location = GetDragTouchPount(dragLink.View, lastTouch, e);
				// Retargets lastTouch to the drag view so TouchLinks dispatches to that view's
				// entries; the next touch event resets it.
				lastTouch = dragLink.View;
				// Android reports scroll distance as previous minus current position, so negation
				// gives the finger's direction of travel.
				distance *= -1;
				TouchLinks(Gesture.Drag, new DragGestureData(dragLink.Link.View, location, distance, state));
			}
		}
		/// <summary>
		/// True when parentView is childView itself or an ancestor in the native Parent chain.
		/// </summary>
		bool CheckChildParentRelations(View childView,View parentView) {
			if(childView == null) return false;
			if(childView == parentView) return true;
			return CheckChildParentRelations(childView.Parent as View, parentView);
		}
		/// <summary>
		/// Converts a touch on the child into coordinates of the ancestor: the child at screen (40,
		/// 300) inside an ancestor at (0, 200) gives offset (40, 100), so a touch at (10, 5)
		/// becomes (50, 105) pixels before conversion, without scroll offset.
		/// </summary>
		Point GetDragTouchPount(View realTouchView, View requiredView, MotionEvent e) {
			int[] realTouchLocation = new int[2];
			int[] requiredViewLocation = new int[2];

			realTouchView.GetLocationOnScreen(realTouchLocation);
			requiredView.GetLocationOnScreen(requiredViewLocation);

			int x = requiredViewLocation[0] - realTouchLocation[0];
			int y = requiredViewLocation[1] - realTouchLocation[1];
			return GetLocation(e, x, y, false);
		}
		/// <summary>
		/// Returns the first bound entry, in bind order, that accepts Drag and whose view contains
		/// touchObject, or Invalid.
		/// </summary>
		AttachedLink GetDragAttachedLink(View touchObject) {
			foreach(AttachedLink link in attaches) {
				if((link.Link.Gestures & Gesture.Drag) == Gesture.Drag && CheckChildParentRelations(touchObject, link.View)){
					return link;
				}
			}
			return AttachedLink.Invalid;
		}
		/// <summary>
		/// One registration: a weakly held Forms view, its callback and its gesture mask. Equality
		/// compares only the live view and the callback.
		/// </summary>
		struct DelegateLink {
			/// <summary>
			/// Weak, so View returns null once the Forms view has been collected.
			/// </summary>
			readonly WeakReference<Xamarin.Forms.View> view;
			readonly IGestureRecognizerDelegate callback;
			readonly Gesture gestures;

			/// <summary>
			/// Null view and callback; DetachDroidView reads it as every registration on the view.
			/// </summary>
			public static DelegateLink Invalid {
				get { return new DelegateLink(null, null, Gesture.None); }
			}
			public Xamarin.Forms.View View {
				get {
					Xamarin.Forms.View target;
					if(view != null && view.TryGetTarget(out target))
						return target;
					return null;
				}
			}
			public IGestureRecognizerDelegate Callback {
				get { return callback; }
			}
			public Gesture Gestures {
				get { return gestures; }
			}
			public DelegateLink(Xamarin.Forms.View view, IGestureRecognizerDelegate callback, Gesture gestures) {
				this.view = new WeakReference<Xamarin.Forms.View>(view);
				this.callback = callback;
				this.gestures = gestures;
			}
			public override bool Equals(object obj) {
				if(obj != null && obj.GetType() == this.GetType()) {
					DelegateLink link = (DelegateLink)obj;
					return this.View == link.View && this.Callback == link.Callback;
				}
				return false;
			}
			public override int GetHashCode() {
				return view.GetHashCode() ^ callback.GetHashCode();
			}
		}
		/// <summary>
		/// A registration bound to a weakly held native view; two entries are equal when their live
		/// views match and their registrations are equal.
		/// </summary>
		struct AttachedLink {
			readonly WeakReference<View> view;
			readonly DelegateLink link;

			public static AttachedLink Invalid {
				// The default value, which List.Find also returns when nothing matches.
				get { return default(AttachedLink); }
			}
			public View View {
				get {
					View target;
					if(view != null && view.TryGetTarget(out target)) {
						return target;
					}
					return null;
				}
			}
			public DelegateLink Link { get { return link; } }
			public bool IsValid {
				get { return !Equals(Invalid); }
			}
			public AttachedLink(View view, DelegateLink link) {
				this.view = new WeakReference<View>(view);
				this.link = link;
			}

			public override bool Equals(object obj) {
				if(obj != null && obj.GetType() == this.GetType()) {
					AttachedLink attachedLink = (AttachedLink)obj;
					if(View == attachedLink.View)
						return link.Equals(attachedLink.link);
					return false;
				}
				return false;
			}

			public override int GetHashCode() {
				return view.GetHashCode() ^ link.GetHashCode();
			}
		}
	}
	/* Horizontal drag gestures are registered differently. There is no
	 * Horizontal drag recognizer in the Android.This class checks the
     * scroll actions for horizontal drags and sends correct actions
     * to the droid gesture recognizer service.
	 */ 
	public class HorizontelDragGestureCreator {

		readonly DroidGestureRecognizerService owner;
		/// <summary>
		/// Number of scroll callbacks whose distances are summed before the direction is decided.
		/// </summary>
		const int stepsCountToTakeDecision = 5;

		/// <summary>
		/// Set on each down, and scrolls are ignored while it is false; cleared only when a
		/// horizontal drag ends.
		/// </summary>
		bool isActive;
		float sumDistanceX;
		float sumDistanceY;
		int stepsCount;
		/// <summary>
		/// False until the first horizontal step is sent, so that step is Began and the later ones
		/// Changed.
		/// </summary>
		bool previousStepState;
		/// <summary>
		/// Last event sent as a drag step, reused for the Ended step, which has no event of its
		/// own.
		/// </summary>
		global::Android.Views.MotionEvent lastEvent;

		DragDirection currentDragDirection;

		internal enum DragDirection
		{
			None  = 0,
			Horizontal = 1,
			Vertical = 2
		}

		public HorizontelDragGestureCreator(DroidGestureRecognizerService owner) {
			this.owner = owner;
		}

		/// <summary>
		/// A down starts a new direction decision, and up or cancel ends any horizontal drag; other
		/// actions are ignored.
		/// </summary>
		public void OnTouch(MotionEvent e) {
			if(e.Action == MotionEventActions.Down) {
				StartCalculatingDragDirection();
				return;
			}

			if(e.Action == MotionEventActions.Cancel || e.Action == MotionEventActions.Up) {
				StopDragGesture();
				return;
			}
		}

		public void OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
			if(isActive) {
				SendDragGestureData(e2, distanceX, distanceY);
			}
		}
		void StartCalculatingDragDirection() {
			sumDistanceX = 0;
			sumDistanceY = 0;
			stepsCount = 0;
			isActive = true;
			currentDragDirection = DragDirection.None;
			previousStepState = false;
		}
		/// <summary>
		/// The first five scroll calls only count and sum their distances; the sixth compares the
		/// sums and fixes the direction until the next down. E.g. sums X -40 and Y 12 make it
		/// horizontal, so the sixth call and every later one is sent; a tie counts as vertical.
		/// </summary>
		bool CheckHorizontalDragging(float distanceX, float distanceY) {
			if(currentDragDirection == DragDirection.Horizontal)
				return true;
			if(currentDragDirection == DragDirection.Vertical)
				return false;
			if(stepsCount < stepsCountToTakeDecision)
				stepsCount++;
			else{
				if(Math.Abs(sumDistanceX) > Math.Abs(sumDistanceY)) {
					currentDragDirection = DragDirection.Horizontal;
					return true;
				}
				else {
					currentDragDirection = DragDirection.Vertical;
					return false;
				}
			}
			sumDistanceX += distanceX;
			sumDistanceY += distanceY;
			return false;
		}
		void SendDragGestureData(global::Android.Views.MotionEvent e, float distanceX, float distanceY) {
			if(CheckHorizontalDragging(distanceX, distanceY)) {
				this.lastEvent = e;
				GestureState state = GestureState.Changed;
				if(!previousStepState) {
					state = GestureState.Began;
					previousStepState = true;
				}
				owner.SendHorizontalDragGesture(e, distanceX, state);
			}
		}
		void StopDragGesture() {
			// Only a horizontal drag sends Ended, with distance 0 and the last sent event; a
			// vertical or undecided gesture ends silently.
			if(currentDragDirection == DragDirection.Horizontal) {
				owner.SendHorizontalDragGesture(lastEvent, 0, GestureState.Ended);
				isActive = false;
				lastEvent = null;
			}
			currentDragDirection = DragDirection.None;
		}
	}
}
