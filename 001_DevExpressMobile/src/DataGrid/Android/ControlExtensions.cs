/*
 * Android renderers for two Xamarin.Forms elements. TextEditorRenderer copies the grid text
 * editor's colours, font, size, single-line mode and alignment onto the native edit control when
 * an element is attached. It then follows the element's background and single-line change events
 * to keep the control in sync. On focus change it shows or hides the soft keyboard, and it runs
 * the element's text-changed command when focus leaves. TouchLockViewRenderer is a box renderer
 * that swallows touches.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Util;
using Android.Widget;
using AView = Android.Views.View;
using ATextView = Android.Widget.TextView;
namespace DevExpress.Mobile.DataGrid.Android {
	public class TextEditorRenderer : EditorRenderer {
		/// <summary>
		/// Ensures the FocusChange handler is attached to the native control only once, even if
		/// OnElementChanged runs again for a new element.
		/// </summary>
		bool isInititialized;
		DevExpress.Mobile.DataGrid.Internal.TextEditor TextElement { get { return Element as DevExpress.Mobile.DataGrid.Internal.TextEditor; } }
		public TextEditorRenderer(global::Android.Content.Context context) : base(context) {
		}
		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e) {
			base.OnElementChanged(e);
			// Detaches from the previous element so its background changes no longer recolour this
			// control.
			if(e.OldElement != null) {
				var edit = e.OldElement as DevExpress.Mobile.DataGrid.Internal.TextEditor;
				if(edit != null) edit.OnBackgroundChanged -= ElementBackgroundChanged;
			}
			// Elements that are not the grid's TextEditor get only the base Editor rendering.
			if(TextElement == null) return;
			Control.SetBackgroundColor(TextElement.BackgroundColor.ToAndroid());
			Control.SetTextColor(TextElement.FontColor.ToAndroid());
			Control.SetTypeface(TextElement.Font.ToTypeface(), TextElement.Font.ToTypeface().Style);
			// Dip units make the font size scale with screen density.
			Control.SetTextSize(ComplexUnitType.Dip, (float)TextElement.Font.FontSize);
			Control.SetCursorVisible(true);
			Control.SetPadding(0, 0, 0, 0);
			Control.SetSingleLine(TextElement.SingleLine);
			Control.Gravity = CalculateGravity();
			TextElement.OnBackgroundChanged += ElementBackgroundChanged;
			TextElement.OnSingleLineChanged += ElementSingleLineChanged;
			if(Control != null && !isInititialized) {
				Control.FocusChange += OnControlFocusChange;
				isInititialized = true;
			}
		}
		void ElementSingleLineChanged(object sender, EventArgs e) {
			if(Control == null) return;
			Control.SetSingleLine(TextElement.SingleLine);
		}
		void ElementBackgroundChanged(object source, EventArgs arg) {
			if(Control == null) return;
			Control.SetBackgroundColor(TextElement.BackgroundColor.ToAndroid());
		}
		void OnControlFocusChange(object sender, AView.FocusChangeEventArgs e) {
			if(e.HasFocus)
				ShowKeyboard();
			else {
				HideKeyboard();
				// Runs only on focus loss. The command gets the current text and runs only if
				// CanExecute accepts it.
				if(TextElement.TextChangedCommand != null && TextElement.TextChangedCommand.CanExecute(TextElement.Text))
					TextElement.TextChangedCommand.Execute(TextElement.Text);
			}
		}
		void ShowKeyboard() {
			var context = global::Android.App.Application.Context;
			var inputMethodManager = context.GetSystemService(global::Android.Content.Context.InputMethodService) as global::Android.Views.InputMethods.InputMethodManager;
			inputMethodManager.ShowSoftInput(Control, global::Android.Views.InputMethods.ShowFlags.Implicit);
		}
		void HideKeyboard() {
			Context.HideKeyboard(Control);
		}
		/// <summary>
		/// Maps the two alignments to one flag set. For example, Center horizontal with End
		/// vertical gives CenterHorizontal|Bottom. Any other value falls back to Start or Top.
		/// </summary>
		global::Android.Views.GravityFlags CalculateGravity() {
			var res = global::Android.Views.GravityFlags.NoGravity;
			if(TextElement.HorizontalTextAlignment == TextAlignment.Center) {
				res |= global::Android.Views.GravityFlags.CenterHorizontal;
			}else if(TextElement.HorizontalTextAlignment == TextAlignment.End) {
				res |= global::Android.Views.GravityFlags.End;
			} else {
				res |= global::Android.Views.GravityFlags.Start;
			}
			if(TextElement.VerticalTextAlignment == TextAlignment.Center) {
				res |= global::Android.Views.GravityFlags.CenterVertical;
			} else if(TextElement.VerticalTextAlignment == TextAlignment.End) {
				res |= global::Android.Views.GravityFlags.Bottom;
			} else {
				res |= global::Android.Views.GravityFlags.Top;
			}
			return res;
		}
	}
	public class TouchLockViewRenderer : Xamarin.Forms.Platform.Android.BoxRenderer {
		public TouchLockViewRenderer(global::Android.Content.Context context) : base(context) {
		}
		protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e) {
			base.OnElementChanged(e);
		}
		/// <summary>
		/// Reports every touch as handled, so the event is not passed on to parent views.
		/// </summary>
		public override bool OnTouchEvent(global::Android.Views.MotionEvent e) {
			return true;
		}
	}
}
