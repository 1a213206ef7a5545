/*
 * Plain data type with a single settable string property named result.
 */
namespace TeachersApp
{
    public class Contact
    {
        public string result { get; set; }
    }
}
