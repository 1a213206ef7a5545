// Stand-in for the Android widgets (text views, radio group, layouts, progress bar) that the grid's Android layer calls.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget {
	public enum Orientation {
		Horizontal = 0,
		Vertical = 1
	}
	public class TextView : View {
		public TextView(Context context) : base(context) {
		}
		public string Text { get; set; }
		public GravityFlags Gravity { get; set; }
		public int CurrentTextColor { get; private set; }
		public float TextSize { get; private set; }
		public bool IsSingleLine { get; private set; }
		public void SetTextColor(Color color) {
			CurrentTextColor = color.ToArgb();
		}
		/// <summary>
		/// A colour state list leaves CurrentTextColor unchanged here, unlike Android, which
		/// updates it from the list.
		/// </summary>
		public void SetTextColor(ColorStateList colors) {
		}
		public void SetTypeface(Typeface tf, TypefaceStyle style) {
		}
		public void SetTextSize(ComplexUnitType unit, float size) {
			// The unit is ignored and both units scale by Density here, unlike Android, which
			// scales sp by the user's font-size setting as well.
			TextSize = size * Resources.DisplayMetrics.Density;
		}
		public void SetSingleLine() {
			SetSingleLine(true);
		}
		public void SetSingleLine(bool singleLine) {
			IsSingleLine = singleLine;
		}
		public void SetCursorVisible(bool visible) {
		}
	}
	public class EditText : TextView {
		public EditText(Context context) : base(context) {
		}
	}
	public class CompoundButton : TextView {
		public CompoundButton(Context context) : base(context) {
		}
		public bool Checked { get; set; }
		public void SetButtonDrawable(Drawable drawable) {
		}
	}
	public class RadioButton : CompoundButton {
		public RadioButton(Context context) : base(context) {
		}
	}
	public class LinearLayout : ViewGroup {
		public LinearLayout(Context context) : base(context) {
		}
		public LinearLayout(Context context, IAttributeSet attrs) : base(context) {
		}
		public Orientation Orientation { get; set; }
		public new class LayoutParams : ViewGroup.LayoutParams {
			public LayoutParams(int width, int height, float weight) : base(width, height) {
			}
		}
	}
	public class RadioGroup : LinearLayout {
		int checkedId = -1;
		public RadioGroup(Context context) : base(context) {
		}
		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) {
		}
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public void Check(int id) {
			if(id == checkedId)
				return;
			SetCheckedStateForView(checkedId, false);
			SetCheckedStateForView(id, true);
			checkedId = id;
			if(CheckedChange != null)
				CheckedChange(this, new CheckedChangeEventArgs(id));
		}
		void SetCheckedStateForView(int id, bool isChecked) {
			CompoundButton button = FindViewById(id) as CompoundButton;
			if(button != null)
				button.Checked = isChecked;
		}
		public class CheckedChangeEventArgs : EventArgs {
			public CheckedChangeEventArgs(int checkedId) {
				CheckedId = checkedId;
			}
			public int CheckedId { get; }
		}
	}
	public class ProgressBar : View {
		public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) {
		}
		public int Progress { get; set; }
		public Drawable ProgressDrawable { get; set; }
	}
}
