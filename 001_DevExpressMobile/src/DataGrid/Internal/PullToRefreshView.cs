/*
 * Holds the pull-to-refresh bar's state as bindable properties for a renderer: its colour, an
 * integer progress starting at 0, and whether it is shown, which starts as false.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// The bar shown while the grid is pulled down to refresh.
	/// </summary>
	public class PullToRefreshView : View {
		public static readonly BindableProperty BarColorProperty = BindableProperty.Create(nameof(BarColor), typeof(Color), typeof(PullToRefreshView), Color.Default);
		public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(int), typeof(PullToRefreshView), 0);
		public static readonly BindableProperty VisibilityProperty = BindableProperty.Create(nameof(Visibility), typeof(bool), typeof(PullToRefreshView), false);
		public Color BarColor {
			get { return (Color)GetValue(BarColorProperty); }
			set { SetValue(BarColorProperty, value); }
		}
		public int Progress {
			get { return (int)GetValue(ProgressProperty); }
			set { SetValue(ProgressProperty, value); }
		}
		/// <summary>
		/// This is a separate flag and not VisualElement.IsVisible, so setting it does not hide the
		/// view itself.
		/// </summary>
		public bool Visibility {
			get { return (bool)GetValue(VisibilityProperty); }
			set { SetValue(VisibilityProperty, value); }
		}
	}
}
