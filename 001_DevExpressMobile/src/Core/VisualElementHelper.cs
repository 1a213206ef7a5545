/*
 * Returns the element's parent when it is a VisualElement, otherwise null.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.Core {
	public static class VisualElementHelper {
		public static VisualElement GetParentView(VisualElement element) {
			return element.Parent as VisualElement;
		}
	}
}
