/*
 * A radio group styled as a segmented button bar whose segment backgrounds follow the current
 * theme. A static table maps each theme name to resource ids, indexed by the constants below, and
 * lookups fall back to Default for unknown themes. Backgrounds are applied after inflation, when a
 * theme change is reported, and whenever the renderer calls UpdateButtonsBackground after
 * rebuilding the children.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Runtime;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Android.Util;
using DevExpress.Mobile.DataGrid.Theme;

namespace DevExpress.Mobile.DataGrid.Android {
	public class DroidSegmentedButtonControl : RadioGroup, IThemeChangingHandler {
		/// <summary>
		/// Slots 0 to 3 index drawables for a lone button and for the left, middle and right
		/// segments. Slot 4 is a color state list for button text, which the renderer reads.
		/// </summary>
		const int segment_button = 0;
		const int segment_radio_left = 1;
		const int segment_radio_middle = 2;
		const int segment_radio_right = 3;
		public const int segmented_radio_button_text_colors = 4;
		static readonly Dictionary<string, int[]> themedResources;
		static DroidSegmentedButtonControl() {
			themedResources = new Dictionary<string, int[]>();
			themedResources.Add("Default", new int[] { 
				Resource.Drawable.theme_default_segment_button, 
				Resource.Drawable.theme_default_segment_radio_left, 
				Resource.Drawable.theme_default_segment_radio_middle, 
				Resource.Drawable.theme_default_segment_radio_right, 
				Resource.Color.theme_default_segmented_radio_button_text});
			themedResources.Add("Dark", new int[] { 
				Resource.Drawable.theme_dark_segment_button, 
				Resource.Drawable.theme_dark_segment_radio_left, 
				Resource.Drawable.theme_dark_segment_radio_middle, 
				Resource.Drawable.theme_dark_segment_radio_right, 
				Resource.Color.theme_dark_segmented_radio_button_text});
		}
		/// <summary>
		/// Each instance registers itself, so a theme change reruns the background update.
		/// </summary>
		public DroidSegmentedButtonControl(Context context) : base(context) {
			ThemeManager.AddThemeChangedHandler(this);
		}
		public DroidSegmentedButtonControl(Context context, IAttributeSet attrs) : base(context, attrs) {
			ThemeManager.AddThemeChangedHandler(this);
		}
		internal static int GetThemedResource(int id) {
			int[] result = null;
			if (themedResources.TryGetValue(ThemeManager.ThemeName, out result))
				return result[id];
			else
				return themedResources["Default"][id];
		}
		protected override void OnFinishInflate() {
			base.OnFinishInflate();
			UpdateButtonsBackground();
		}
		internal void UpdateButtonsBackground() {
			// Any exception while setting resources is swallowed, and backgrounds not yet set stay
			// as they were.
			try {
				int count = ChildCount;
				if (count <= 0)
					return;
				// A lone child gets the standalone shape. With four children, child 0 is left,
				// children 2 and 1 are middle, and child 3 is right. With two children the middle
				// loop never runs.
				if (count == 1)
					GetChildAt(0).SetBackgroundResource(GetThemedResource(segment_button));
				else {
					GetChildAt(0).SetBackgroundResource(GetThemedResource(segment_radio_left));
					for (int i = count - 2; i >= 1; i--)
						GetChildAt(i).SetBackgroundResource(GetThemedResource(segment_radio_middle));
					GetChildAt(count - 1).SetBackgroundResource(GetThemedResource(segment_radio_right));
				}
			}
			catch { }
		}
		void IThemeChangingHandler.OnThemeChanged() {
			UpdateButtonsBackground();
		}
	}
}
