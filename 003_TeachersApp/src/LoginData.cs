/*
 * Holds a username and password pair as plain strings.
 */
namespace TeachersApp
{
    public class LoginData
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
