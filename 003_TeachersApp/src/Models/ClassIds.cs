/*
 * Describes a class by its id, three level names as strings, a numeric LthreeID and a category
 * name.
 */
namespace TeachersApp.Models
{
    public class ClassIds
    {
        public int cls_id { get; set; }
        public string Lone { get; set; }
        public string Ltwo { get; set; }
        public string LThree { get; set; }
        public int LthreeID { get; set; }
        public string CategoryName { get; set; }
    }
}
