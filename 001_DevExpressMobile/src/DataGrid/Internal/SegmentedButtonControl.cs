/*
 * Keeps the buttons of a segmented control and passes every change on to a native callback. Adding
 * or removing buttons hooks or unhooks their PropertyChanged. Each collection change and each
 * button property change is forwarded to the callback. Changes made before SetNativeCallback are
 * not replayed to the native side. CheckedButtonIndex binds two-way, so a check made natively can
 * flow back to the bound source.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	public interface ISegmentedControlNativeCallback {
		void NotifyButtonCollectionChanged();
		void NotifyButtonPropertyChanged(SegmentedButton button, int buttonIndex);
	}
	public class SegmentedButton : BindableObject {
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SegmentedButton), null);
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
	}
	/// <summary>
	/// A row of buttons of which one is checked; a CheckedButtonIndex below 0 checks none. The native side
	/// hears of added, removed and changed buttons through its callback.
	/// </summary>
	public class SegmentedButtonControl : View {
		public static readonly BindableProperty CheckedButtonIndexProperty = BindableProperty.Create(nameof(CheckedButtonIndex), typeof(int), typeof(SegmentedButtonControl), -1, BindingMode.TwoWay);
		ISegmentedControlNativeCallback nativeCallback;
		public SegmentedButtonControl() {
			Buttons.CollectionChanged += OnButtonsChanged;
		}
		public ObservableCollection<SegmentedButton> Buttons { get; } = new ObservableCollection<SegmentedButton>();
		public int CheckedButtonIndex {
			get { return (int)GetValue(CheckedButtonIndexProperty); }
			set { SetValue(CheckedButtonIndexProperty, value); }
		}
		public void SetNativeCallback(ISegmentedControlNativeCallback callback) {
			nativeCallback = callback;
		}
		void OnButtonsChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Unhooking matters: a removed button left hooked would still report its changes, with
			// IndexOf giving -1.
			if(e.OldItems != null)
				foreach(SegmentedButton button in e.OldItems)
					button.PropertyChanged -= OnButtonPropertyChanged;
			if(e.NewItems != null)
				foreach(SegmentedButton button in e.NewItems)
					button.PropertyChanged += OnButtonPropertyChanged;
			if(nativeCallback != null)
				nativeCallback.NotifyButtonCollectionChanged();
		}
		void OnButtonPropertyChanged(object sender, PropertyChangedEventArgs e) {
			SegmentedButton button = (SegmentedButton)sender;
			if(nativeCallback != null)
				nativeCallback.NotifyButtonPropertyChanged(button, Buttons.IndexOf(button));
		}
	}
}
