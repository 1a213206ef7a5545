/*
 * Wraps a single result string returned from a call.
 */
namespace TeachersApp.Models
{
    public class Response
    {
        public string result { get; set; }
    }
}
