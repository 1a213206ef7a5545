/*
 * Styles the native date field of a DateEdit with the element's background color, font color and
 * font, and keeps them in step as those properties change. The base renderer creates the native
 * control first, and this code then overrides its look.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Theme;

namespace DevExpress.Mobile.DataGrid.Android {
	public class DateEditRenderer : DatePickerRenderer {
		DateEdit DateElement {
			get { return Element as DateEdit; }
		}
		public DateEditRenderer(Context context) : base(context) {
		}
		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.DatePicker> e) {
			base.OnElementChanged(e);
			// This runs after the base call, which creates Control. DateElement reads the element
			// as a DateEdit.
			Control.SetBackgroundColor(DateElement.BackgroundColor.ToAndroid());
			Control.SetTextColor(DateElement.FontColor.ToAndroid());
			Control.SetTypeface(DateElement.Font.ToTypeface(), DateElement.Font.ToTypeface().Style);
			// Sp units make the text size follow the user's font scale setting.
			Control.SetTextSize(ComplexUnitType.Sp, (float)DateElement.Font.FontSize);
			Control.SetSingleLine(true);
			// Zero padding removes the default inset of the native text field.
			Control.SetPadding(0, 0, 0, 0);
		}
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender, e);
			// Each branch updates only what its property affects, and a Font change resets both
			// the typeface and the size.
			if (e.PropertyName == DateEdit.BackgroundColorProperty.PropertyName) {
				Control.SetBackgroundColor(DateElement.BackgroundColor.ToAndroid());
			}
			else if(e.PropertyName == DateEdit.FontColorProperty.PropertyName) {
				Control.SetTextColor(DateElement.FontColor.ToAndroid());
			}
			else if(e.PropertyName == DateEdit.FontProperty.PropertyName) {
				Control.SetTypeface(DateElement.Font.ToTypeface(), DateElement.Font.ToTypeface().Style);
				Control.SetTextSize(ComplexUnitType.Sp, (float)DateElement.Font.FontSize);
			}
		}
	}
}
