/*
 * Plain contact record holding name parts, mobile and email details with their types and counts, a
 * group id and a selection flag. Constants.UploadContacts is a list of these, and
 * ListItemCollection and ListItemValue search and update that list.
 */
namespace TeachersApp
{
    public class Contact_Mob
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
        /// ListItemValue copies this into IsChecked when it is built, and ListItemValue.SetChecked
        /// writes it back.
        /// </summary>
        public bool IsSelect { get; set; }
    }
}
