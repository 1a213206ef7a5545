/*
 * GroupedModel is an observable collection of contacts with a long and a short name, so it can act
 * as one group in a grouped list. ContactModel is the contact record that the collection holds.
 */
namespace TeachersApp
{
    public  class GroupedModel : System.Collections.ObjectModel.ObservableCollection<ContactModel>
    {

        public string LongName { get; set; }
        public string ShortName { get; set; }
    }
    
    /// <summary>
    /// Has the same fields as Contact_Mob, except that it has no IsSelect flag.
    /// </summary>
    public class ContactModel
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

    }

    }
