/*
 * Declares a single method that returns a token as a string.
 */
namespace TeachersApp
{
    public interface INotification
    {
        string GetToken();
    }
}
