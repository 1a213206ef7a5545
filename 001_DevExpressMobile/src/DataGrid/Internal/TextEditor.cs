/*
 * An Editor carrying extra settings for a renderer: font, colour, text alignment, a single-line
 * flag and a text command. Changes to SingleLine and to BackgroundColor raise dedicated events, so
 * a renderer need not watch every property.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// The grid's in-cell text editor. TextChangedCommand receives the edited text.
	/// </summary>
	public class TextEditor : Editor {
		bool singleLine;
		public event EventHandler OnBackgroundChanged;
		public event EventHandler OnSingleLineChanged;
		public Color FontColor { get; set; }
		public Font Font { get; set; }
		public ICommand TextChangedCommand { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
		public TextAlignment VerticalTextAlignment { get; set; }
		public bool SingleLine {
			get { return singleLine; }
			// The event fires on every set, even when the new value equals the old one.
			set {
				singleLine = value;
				if(OnSingleLineChanged != null)
					OnSingleLineChanged(this, EventArgs.Empty);
			}
		}
		protected override void OnPropertyChanged(string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			if(propertyName == BackgroundColorProperty.PropertyName && OnBackgroundChanged != null)
				OnBackgroundChanged(this, EventArgs.Empty);
		}
	}
}
