/*
 * Stores one product as a sqlite-net row keyed by Product_ID.
 */
using SQLite;

namespace TeachersApp
{
    public class Product_Item
    { 
        [PrimaryKey]
        public int Product_ID { get; set; }
        public string Product_Name { get; set; }
        public decimal rate { get; set; }
        public decimal Tax_Percentage { get; set; }
        public decimal Discount { get; set; }
        public decimal Qty { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Same name as Product_Group's key, but no attribute enforces that link.
        /// </summary>
        public int PGroup_Id { get; set; }
        public string reslt { get; set; }
        
    }
}
