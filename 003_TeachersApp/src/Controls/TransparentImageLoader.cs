/*
 * Image that goes fully transparent while IsLoading is true and fully opaque once it becomes
 * false, by watching IsLoading changes.
 */
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class TransparentImageLoader : Image
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsLoadingProperty.PropertyName)
            {
                Opacity = IsLoading ? 0 : 1;
            }
        }
    }
}
