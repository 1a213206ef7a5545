// Stand-in for the Android view tree, touch events and gesture detectors that the grid's Android layer calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Views {
	public interface IViewParent {
	}
	public enum ViewStates {
		Visible = 0,
		Invisible = 4
	}
	[Flags]
	public enum GravityFlags {
		NoGravity = 0,
		CenterHorizontal = 1,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
		Start = 0x00800003,
		End = 0x00800005
	}
	public enum MotionEventActions {
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3
	}
	public class MotionEvent : Java.Lang.Object {
		readonly float x;
		readonly float y;
		MotionEvent(MotionEventActions action, float x, float y) {
			Action = action;
			this.x = x;
			this.y = y;
		}
		public static MotionEvent Obtain(MotionEventActions action, float x, float y) {
			return new MotionEvent(action, x, y);
		}
		public MotionEventActions Action { get; }
		public float GetX() {
			return x;
		}
		public float GetY() {
			return y;
		}
	}
	public class View : Java.Lang.Object {
		static int lastId;
		IOnTouchListener touchListener;
		bool focused;
		public View(Context context) {
			Context = context;
			// Each new view gets the next number as its id here, unlike Android, where a view has
			// no id until one is set.
			Id = ++lastId;
		}
		public Context Context { get; }
		public Resources Resources { get { return Context.Resources; } }
		public int Id { get; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public IViewParent Parent { get; internal set; }
		public ViewStates Visibility { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
		public Color BackgroundColor { get; private set; }
		public int BackgroundResource { get; private set; }
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public void SetBackgroundColor(Color color) {
			BackgroundColor = color;
		}
		public void SetBackgroundResource(int resid) {
			BackgroundResource = resid;
		}
		/// <summary>
		/// Padding is dropped here, unlike Android, which stores it and places the view's content
		/// inside it.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom) {
		}
		/// <summary>
		/// Focus is always granted here, unlike Android, which refuses it and returns false for a
		/// view that is not focusable.
		/// </summary>
		public bool RequestFocus() {
			SetFocused(true);
			return true;
		}
		public void ClearFocus() {
			SetFocused(false);
		}
		void SetFocused(bool focused) {
			if(this.focused == focused)
				return;
			this.focused = focused;
			if(FocusChange != null)
				FocusChange(this, new FocusChangeEventArgs(focused));
		}
		public void SetOnTouchListener(IOnTouchListener listener) {
			touchListener = listener;
		}
		public bool DispatchTouchEvent(MotionEvent e) {
			return touchListener != null && touchListener.OnTouch(this, e) || OnTouchEvent(e);
		}
		public virtual bool OnTouchEvent(MotionEvent e) {
			return false;
		}
		/// <summary>
		/// Only Left and Top are summed up the parent chain here, unlike Android, which also counts
		/// scrolling, transforms and the window's place on screen.
		/// </summary>
		public void GetLocationOnScreen(int[] location) {
			location[0] = 0;
			location[1] = 0;
			for(View view = this; view != null; view = view.Parent as View) {
				location[0] += view.Left;
				location[1] += view.Top;
			}
		}
		public virtual View FindViewById(int id) {
			return id == Id ? this : null;
		}
		protected virtual void OnFinishInflate() {
		}
		public interface IOnTouchListener {
			bool OnTouch(View v, MotionEvent e);
		}
		public class FocusChangeEventArgs : EventArgs {
			public FocusChangeEventArgs(bool hasFocus) {
				HasFocus = hasFocus;
			}
			public bool HasFocus { get; }
		}
	}
	public class ViewGroup : View, IViewParent {
		readonly List<View> children = new List<View>();
		IOnHierarchyChangeListener hierarchyChangeListener;
		public ViewGroup(Context context) : base(context) {
		}
		public int ChildCount { get { return children.Count; } }
		public View GetChildAt(int index) {
			return index >= 0 && index < children.Count ? children[index] : null;
		}
		public int IndexOfChild(View child) {
			return children.IndexOf(child);
		}
		public void AddView(View child) {
			children.Add(child);
			child.Parent = this;
			if(hierarchyChangeListener != null)
				hierarchyChangeListener.OnChildViewAdded(this, child);
		}
		public void RemoveAllViews() {
			foreach(View child in children.ToArray()) {
				children.Remove(child);
				child.Parent = null;
				if(hierarchyChangeListener != null)
					hierarchyChangeListener.OnChildViewRemoved(this, child);
			}
		}
		public void SetOnHierarchyChangeListener(IOnHierarchyChangeListener listener) {
			hierarchyChangeListener = listener;
		}
		public override View FindViewById(int id) {
			View found = base.FindViewById(id);
			for(int i = 0; found == null && i < children.Count; i++)
				found = children[i].FindViewById(id);
			return found;
		}
		public interface IOnHierarchyChangeListener {
			void OnChildViewAdded(View parent, View child);
			void OnChildViewRemoved(View parent, View child);
		}
		public class LayoutParams : Java.Lang.Object {
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			public LayoutParams(int width, int height) {
				Height = height;
			}
			public int Height { get; set; }
		}
	}
	public class GestureDetector : Java.Lang.Object {
		readonly IOnGestureListener listener;
		MotionEvent down;
		MotionEvent previous;
		bool scrolled;
		public GestureDetector(IOnGestureListener listener) {
			this.listener = listener;
		}
		public void SetOnDoubleTapListener(IOnDoubleTapListener onDoubleTapListener) {
		}
		public bool OnTouchEvent(MotionEvent e) {
			switch(e.Action) {
				case MotionEventActions.Down:
					down = previous = e;
					scrolled = false;
					return listener.OnDown(e);
				// Every move counts as a scroll here, unlike Android, which waits until the finger
				// has passed the touch slop before reporting one.
				case MotionEventActions.Move:
					bool handled = listener.OnScroll(down, e, previous.GetX() - e.GetX(), previous.GetY() - e.GetY());
					previous = e;
					scrolled = true;
					return handled;
				case MotionEventActions.Up:
					return !scrolled && listener.OnSingleTapUp(e);
			}
			return false;
		}
		public interface IOnGestureListener {
			bool OnDown(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			bool OnSingleTapUp(MotionEvent e);
		}
		public interface IOnDoubleTapListener {
		}
		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener {
			public virtual bool OnDown(MotionEvent e) {
				return false;
			}
			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
				return false;
			}
			public virtual bool OnSingleTapUp(MotionEvent e) {
				return false;
			}
			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) {
				return false;
			}
			public virtual void OnLongPress(MotionEvent e) {
			}
			public virtual void OnShowPress(MotionEvent e) {
			}
			public virtual bool OnDoubleTap(MotionEvent e) {
				return false;
			}
			public virtual bool OnSingleTapConfirmed(MotionEvent e) {
				return false;
			}
		}
	}
	public class ScaleGestureDetector : Java.Lang.Object {
		public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) {
		}
		public bool IsInProgress { get; }
		public float CurrentSpanX { get; }
		public float CurrentSpanY { get; }
		public float PreviousSpanX { get; }
		public float PreviousSpanY { get; }
		public float FocusX { get; }
		public float FocusY { get; }
		/// <summary>
		/// No pinch is ever seen in this stub: IsInProgress stays false and no listener method is
		/// called, unlike Android.
		/// </summary>
		public bool OnTouchEvent(MotionEvent e) {
			return IsInProgress;
		}
		public interface IOnScaleGestureListener {
		}
		public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener {
			public virtual bool OnScaleBegin(ScaleGestureDetector detector) {
				return true;
			}
			public virtual bool OnScale(ScaleGestureDetector detector) {
				return false;
			}
			public virtual void OnScaleEnd(ScaleGestureDetector detector) {
			}
		}
	}
}

namespace Android.Views.InputMethods {
	public enum ShowFlags {
		Implicit = 1
	}
	public class InputMethodManager : Java.Lang.Object {
		View servedView;
		public bool ShowSoftInput(View view, ShowFlags flags) {
			servedView = view;
			return true;
		}
		internal void HideSoftInput(View view) {
			if(servedView == view)
				servedView = null;
		}
		public bool IsActive(View view) {
			return servedView == view;
		}
	}
}
