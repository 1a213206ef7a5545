/*
 * A list view that filters its items by SearchText. Each change to SearchText installs
 * MatchesSearchText as the DataSource filter and refreshes it. An item is kept when any of its
 * public, non-indexed string properties contains the search text, ignoring case; for example, a
 * Name of "Anita Rao" matches "rao". A blank search, or a null item, keeps everything.
 */
using System;
using System.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace TeachersApp.Controls
{
    public class SearchableChatList : SfListView
    {
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(SearchableChatList), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SearchableChatList)bindable).ApplySearch());

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        void ApplySearch()
        {
            // With no DataSource yet, nothing is applied, and the filter is set only when
            // SearchText changes again.
            if (DataSource == null)
            {
                return;
            }
            DataSource.Filter = MatchesSearchText;
            DataSource.RefreshFilter();
        }

        bool MatchesSearchText(object item)
        {
            if (string.IsNullOrWhiteSpace(SearchText) || item == null)
            {
                return true;
            }
            // Reflection runs for every item on every refresh; properties that are null or not
            // strings are skipped.
            return item.GetType().GetProperties()
                .Where(property => property.PropertyType == typeof(string) && property.GetIndexParameters().Length == 0)
                .Select(property => property.GetValue(item) as string)
                .Any(text => text != null && text.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
