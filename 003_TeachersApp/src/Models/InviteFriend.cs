/*
 * Holds a referral: the sender's name, mobile and email, the friend's three matching fields, a
 * description, the school id and a result string.
 */
namespace TeachersApp.Models
{
    public class InviteFriend
    {
        public int SchoolId { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string FriendName { get; set; }
        public string FriendMobile { get; set; }
        public string FriendEmail { get; set; }
        public string Description { get; set; }
        public string result { get; set; }
    }
}
