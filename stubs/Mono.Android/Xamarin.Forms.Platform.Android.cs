// Stand-in for the Xamarin.Forms Android platform (renderers and extensions) that the grid's Android layer builds on.
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;
using AView = Android.Views.View;
using Context = Android.Content.Context;

namespace Xamarin.Forms {
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute {
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target) {
		}
	}
}

namespace Xamarin.Forms.Platform.Android {
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element {
		public ElementChangedEventArgs(TElement oldElement, TElement newElement) {
			OldElement = oldElement;
			NewElement = newElement;
		}
		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}
	public interface IVisualElementRenderer {
		VisualElement Element { get; }
	}
	public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement {
		public VisualElementRenderer(Context context) : base(context) {
		}
		public TElement Element { get; private set; }
		VisualElement IVisualElementRenderer.Element { get { return Element; } }
		public void SetElement(TElement element) {
			TElement oldElement = Element;
			if(oldElement != null)
				oldElement.PropertyChanged -= OnElementPropertyChanged;
			Element = element;
			if(element != null)
				element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
		}
		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) {
		}
		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
		}
	}
	public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView {
		public ViewRenderer(Context context) : base(context) {
		}
		public TNativeView Control { get; private set; }
		protected void SetNativeControl(TNativeView control) {
			Control = control;
			RemoveAllViews();
			AddView(control);
		}
	}
	public class EditorRenderer : ViewRenderer<Editor, EditText> {
		public EditorRenderer(Context context) : base(context) {
		}
		/// <summary>
		/// A blank EditText is made and none of the Editor's properties are copied to it, unlike
		/// Xamarin.Forms, whose renderer shows the editor's text and keeps it in sync.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e) {
			base.OnElementChanged(e);
			if(e.NewElement != null && Control == null)
				SetNativeControl(new EditText(Context));
		}
	}
	public class DatePickerRenderer : ViewRenderer<DatePicker, EditText> {
		public DatePickerRenderer(Context context) : base(context) {
		}
		/// <summary>
		/// A blank EditText is made here, unlike Xamarin.Forms, whose renderer shows the element's
		/// date and opens a date dialog on tap.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e) {
			base.OnElementChanged(e);
			if(e.NewElement != null && Control == null)
				SetNativeControl(new EditText(Context));
		}
	}
	public class BoxRenderer : VisualElementRenderer<BoxView> {
		public BoxRenderer(Context context) : base(context) {
		}
	}
	public static class ColorExtensions {
		public static global::Android.Graphics.Color ToAndroid(this Color self) {
			return new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
		}
	}
	public static class FontExtensions {
		public static Typeface ToTypeface(this Font self) {
			return Typeface.Create(self.FontFamily, (TypefaceStyle)self.FontAttributes);
		}
	}
	public static class ContextExtensions {
		public static void HideKeyboard(this Context self, AView view) {
			((InputMethodManager)self.GetSystemService(Context.InputMethodService)).HideSoftInput(view);
		}
	}
}
