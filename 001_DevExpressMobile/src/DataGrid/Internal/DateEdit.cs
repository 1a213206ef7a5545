/*
 * A DatePicker with bindable FontColor and Font, starting at Color.Default and default(Font);
 * DateEditRenderer draws it on Android.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class DateEdit : DatePicker {
		public static readonly BindableProperty FontColorProperty = BindableProperty.Create(nameof(FontColor), typeof(Color), typeof(DateEdit), Color.Default);
		public static readonly BindableProperty FontProperty = BindableProperty.Create(nameof(Font), typeof(Font), typeof(DateEdit), default(Font));
		public Color FontColor {
			get { return (Color)GetValue(FontColorProperty); }
			set { SetValue(FontColorProperty, value); }
		}
		public Font Font {
			get { return (Font)GetValue(FontProperty); }
			set { SetValue(FontProperty, value); }
		}
	}
}
