/*
 * Filters the shared uploaded contact list by group, name or mobile, drops repeated mobile
 * numbers, and returns ListItemValue rows sorted by display name. The collection type itself is an
 * observable group of those rows with a title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TeachersApp
{
    public class ListItemCollection : ObservableCollection<ListItemValue>
    {

        public string Title { get; private set; }
        public string LongTitle
        {
            get { return this.Title; }
        }

        public ListItemCollection(string title)
        {
            Title = title;
        }

        public static List<ListItemValue> GetSortedData(string SearchType, string SearchValue)
        {
            if(SearchValue == null) SearchValue = "";

            List<ListItemValue> collectionMap = new List<ListItemValue>();

            List<Contact_Mob> SearchContacts;

            // A null or empty search value returns every contact, whatever the search type.
            if (SearchValue == "")
            {
                SearchContacts = Constants.UploadContacts;
            }else if (SearchType == "Group")
            {
                SearchContacts = Constants.UploadContacts.Where(c => ((c.GroupId == SearchValue))).ToList();
            }else if (SearchType == "Name")
            {
                // Name search is a case-insensitive substring match on the display name.
                SearchContacts = Constants.UploadContacts.Where(c => ((c.DisplayName.ToLower().Contains(SearchValue.ToLower())))).ToList();
            }
            else
            {
                // Any search type other than Group or Name matches the value as a substring of the
                // mobile number.
                SearchContacts = Constants.UploadContacts.Where(c => ((c.Mobile.Contains(SearchValue)))).ToList();
            }

            foreach (Contact_Mob ContactRec in SearchContacts)
            {
                // Keeps only the first contact seen for each mobile number; for example, two
                // entries with the same mobile but different names give one row, named after the
                // first entry.
                if ((from l in collectionMap where l.Mobile == ContactRec.Mobile select l).FirstOrDefault() == null)
                {
                    collectionMap.Add(new ListItemValue(ContactRec));
                }
            }
            // Both names refer to the same list, so Sort reorders collectionMap in place using
            // ListItemValue's display-name comparison.
            List<ListItemValue> collectionSortedMap = collectionMap;
            collectionSortedMap.Sort();
            return collectionSortedMap;
        }
    }
}
