/*
 * Declares e_Term_Master with no members, so its instances carry no data.
 */
namespace TeachersApp.Models
{
    public class e_Term_Master
    {
    }
}
