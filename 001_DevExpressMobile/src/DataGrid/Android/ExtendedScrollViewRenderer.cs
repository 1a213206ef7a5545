using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.Mobile.DataGrid.Android {
	/// <summary>
	/// A scroll view renderer that tells its scroll offset in device points, so touch points can be
	/// moved into content coordinates.
	/// </summary>
	public class ExtendedScrollViewRenderer : VisualElementRenderer<ScrollView> {
		public ExtendedScrollViewRenderer(global::Android.Content.Context context) : base(context) {
		}
		public Point Offset {
			get { return new Point(Element.ScrollX, Element.ScrollY); }
		}
	}
}
