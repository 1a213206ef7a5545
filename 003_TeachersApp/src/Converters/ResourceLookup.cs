/*
 * Searches resources from the given element up through its Parent chain, nearest first, then in
 * the application resources. A start value that is not an Element goes straight to the
 * application. The method returns false with value null when nothing is found.
 */
using Xamarin.Forms;

namespace TeachersApp.Converters
{
    static class ResourceLookup
    {
        public static bool TryFind(object element, string key, out object value)
        {
            for (var current = element as Element; current != null; current = current.Parent)
            {
                if (current is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out value);
        }
    }
}
