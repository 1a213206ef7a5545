/*
 * Declares e_Grade_structure with no members, so its instances carry no data.
 */
namespace TeachersApp.Models
{
    public class e_Grade_structure
    {
    }
}
