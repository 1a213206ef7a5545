// Stand-in for the Android graphics types (colours, typefaces, drawables, shapes) that the grid's Android layer calls.
using Android.Views;

namespace Android.Graphics {
	public struct Color {
		readonly int argb;
		public Color(byte r, byte g, byte b, byte a) {
			argb = a << 24 | r << 16 | g << 8 | b;
		}
		public int ToArgb() {
			return argb;
		}
	}
	public enum TypefaceStyle {
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3
	}
	public class Typeface : Java.Lang.Object {
		Typeface(TypefaceStyle style) {
			Style = style;
		}
		/// <summary>
		/// The family name is ignored in this stub and only the style is kept, unlike Android,
		/// which creates the typeface of that family.
		/// </summary>
		public static Typeface Create(string familyName, TypefaceStyle style) {
			return new Typeface(style);
		}
		public TypefaceStyle Style { get; }
	}
	public class Paint : Java.Lang.Object {
		public Color Color { get; set; }
	}
	public class RectF : Java.Lang.Object {
	}
}

namespace Android.Graphics.Drawables {
	using Android.Graphics.Drawables.Shapes;

	public class Drawable : Java.Lang.Object {
	}
	public class StateListDrawable : Drawable {
	}
	public class ShapeDrawable : Drawable {
		public ShapeDrawable(Shape shape) {
		}
		public Paint Paint { get; } = new Paint();
	}
	public enum ClipDrawableOrientation {
		Horizontal = 1,
		Vertical = 2
	}
	public class ClipDrawable : Drawable {
		public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation) {
		}
	}
}

namespace Android.Graphics.Drawables.Shapes {
	public class Shape : Java.Lang.Object {
	}
	public class RoundRectShape : Shape {
		public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii) {
		}
	}
}
