/*
 * A selectable contact row built from a Contact_Mob that copies only the display name, mobile
 * number and selection flag. It raises a change event when its checked state actually flips, can
 * write a selection back to the shared contact list, and orders rows by display name.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace TeachersApp
{
    public class ListItemValue  : IComparable<ListItemValue>
    {
        public string Id { get; set; }
        public string RowContactId { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string EmailTypes { get; set; }
        public string Mobile { get; set; }
        public string MobileTypes { get; set; }

        public int MobileCount { get; set; }
        public int EmailCount { get; set; }
        public string LastTime { get; set; }
        public string hasPhone { get; set; }
        public string hasEmail { get; set; }
        public string GroupId { get; set; }


        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        //check box selected function
        private bool _isSelected;

        public bool IsChecked
        {
            get { return _isSelected; }
            set
            {
                // Only a real change raises the event, so setting the same value twice notifies
                // once.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));

                }
            }
        }

        //constructor
        public ListItemValue(Contact_Mob ContactRec)
        {
            // All other fields, such as Id and Email, remain null after construction.
            DisplayName = ContactRec.DisplayName;
            Mobile = ContactRec.Mobile;
            IsChecked = ContactRec.IsSelect;
        }
        public void SetChecked (string DisplayName, string Mobile, bool IsSelect)
        {
            // Updates only the first shared contact whose display name and mobile both match; when
            // nothing matches, nothing changes.
            Contact_Mob SelectedRow = Constants.UploadContacts.Where(l => ((l.DisplayName == DisplayName)&(l.Mobile == Mobile))).FirstOrDefault();
            if(SelectedRow != null)
            {
                SelectedRow.IsSelect = IsSelect;
            }
        }

        int IComparable<ListItemValue>.CompareTo(ListItemValue value)
        {
            // Uses culture-sensitive string comparison on DisplayName, so List.Sort orders rows
            // alphabetically by display name.
            return this.DisplayName.CompareTo(value.DisplayName);
        }
        
        public string Label
        {
            // Returns the first character of the display name; for example, "Beta" gives "B".
            get { return DisplayName[0].ToString(); }
        }
    }
}
