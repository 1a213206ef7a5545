/*
 * Declares OrderMast with no members, so its instances carry no data.
 */
namespace TeachersApp.Models
{
    public class OrderMast
    {
    }
}
