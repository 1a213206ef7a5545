/*
 * Stores a product group as a sqlite-net row keyed by PGroup_Id.
 */
using SQLite;

namespace TeachersApp
{
    public class Product_Group
    {
        [PrimaryKey]
        public int PGroup_Id { get; set; }
        public string Product_GroupName { get; set; }
    }
}
