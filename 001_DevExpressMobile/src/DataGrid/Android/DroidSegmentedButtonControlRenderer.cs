/*
 * Renders SegmentedButtonControl as a DroidSegmentedButtonControl and keeps the two in sync both
 * ways. The element receives this renderer as its native callback and reports button collection
 * and button property changes through it, which rebuild or update the native radio buttons. A
 * native check sets Element.CheckedButtonIndex, and a CheckedButtonIndex change checks the native
 * button. Every native update detaches the CheckedChange handler first and reattaches it
 * afterwards, so programmatic checks do not echo back to the element.
 */
using System.ComponentModel;
using DevExpress.Mobile.DataGrid.Internal;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

namespace DevExpress.Mobile.DataGrid.Android {
	public class DroidSegmentedButtonControlRenderer : ViewRenderer<SegmentedButtonControl, DroidSegmentedButtonControl>, ISegmentedControlNativeCallback {
		Context context;
		public DroidSegmentedButtonControlRenderer(Context context) : base(context) {
			this.context = context;
		}
		protected override void Dispose(bool disposing) {
			try {
			}
			finally {
				base.Dispose(disposing);
			}
		}
		protected override void OnElementChanged(ElementChangedEventArgs<SegmentedButtonControl> e) {
			base.OnElementChanged(e);
			// Clearing the old element's callback stops it from driving this renderer.
			if (e.OldElement != null)
				e.OldElement.SetNativeCallback(null);
			if (e.NewElement != null) {
				e.NewElement.SetNativeCallback(this);
				var nativeControl = new DroidSegmentedButtonControl(context);
				SetNativeControl(nativeControl);
				nativeControl.Orientation = global::Android.Widget.Orientation.Horizontal;
				// CreateButtons ends with UpdateCheckState, which attaches the CheckedChange
				// handler for the first time.
				CreateButtons(nativeControl);
			}
		}
		void SubscribeCheckedChange() {
			// Removing the handler first keeps it from being attached twice.
			UnsubscribeCheckedChange();
			if (Control != null)
				Control.CheckedChange += OnCheckedChange;
		}
		void UnsubscribeCheckedChange() {
			if (Control != null)
				Control.CheckedChange -= OnCheckedChange;
		}
		void OnCheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e) {
			RadioButton selected = Control.FindViewById(e.CheckedId) as RadioButton;
			// Ignores events whose id matches no RadioButton or whose button is not checked.
			if (selected == null || !selected.Checked)
				return;
			// The handler is detached while the index is written, because the property change
			// leads to UpdateCheckState and a native Check.
			UnsubscribeCheckedChange();
			int index = Control.IndexOfChild(selected);
			Element.CheckedButtonIndex = index;
			SubscribeCheckedChange();
		}
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender, e);
			if (e.PropertyName == "CheckedButtonIndex") {
				UpdateCheckState();
			}
		}
		public void NotifyButtonCollectionChanged() {
			UnsubscribeCheckedChange();
			CreateButtons(Control);
			SubscribeCheckedChange();
		}
		public void NotifyButtonPropertyChanged(SegmentedButton button, int buttonIndex) {
			UnsubscribeCheckedChange();
			// Native children are indexed like the element's buttons, and a missing or non-radio
			// child is skipped.
			RadioButton nativeButton = Control.GetChildAt(buttonIndex) as RadioButton;
			if (nativeButton != null)
				UpdateButton(nativeButton, button);
			SubscribeCheckedChange();
		}
		void UpdateCheckState() {
			if (Control == null)
				return;
			UnsubscribeCheckedChange();
			// A negative index leaves the native check state untouched.
			if(Element.CheckedButtonIndex >= 0)
				Control.Check((Control.GetChildAt(Element.CheckedButtonIndex) as RadioButton).Id);
			SubscribeCheckedChange();
		}
		void CreateButtons(DroidSegmentedButtonControl nativeControl) {
			if (nativeControl == null)
				return;
			// The native children are rebuilt from scratch from Element.Buttons, in order, so each
			// child index equals its button index.
			nativeControl.RemoveAllViews();
			int count = Element.Buttons.Count;
			for (int i = 0; i < count; i++)
				nativeControl.AddView(CreateButton(Element.Buttons[i]));
			UpdateCheckState();
			// Backgrounds are set last because they depend on the final child count.
			nativeControl.UpdateButtonsBackground();
		}
		View CreateButton(SegmentedButton info) {
			RadioButton button = new RadioButton(context);
			UpdateButton(button, info);
			UpdateButtonTextColor(button);
			// An empty StateListDrawable hides the radio circle, so only the text and the segment
			// background show.
			button.SetButtonDrawable(new StateListDrawable());
			return button;
		}
		void UpdateButton(RadioButton button, SegmentedButton info) {
			// Wrap-content width and parent height size each segment to its text.
			button.LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
			button.SetSingleLine();
			button.Text = info.Text;
		}
		internal static void UpdateButtonTextColor(RadioButton button) {
			// Reads the theme's text color state list, whose colors vary with the button's state.
			int colorResource = DroidSegmentedButtonControl.GetThemedResource(DroidSegmentedButtonControl.segmented_radio_button_text_colors);
			button.SetTextColor(button.Resources.GetColorStateList(colorResource, null));
		}
	}
}
