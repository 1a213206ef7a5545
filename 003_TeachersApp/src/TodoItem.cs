/*
 * Stores a to-do entry whose ID sqlite-net assigns on insert through AutoIncrement.
 */
using SQLite;

namespace TeachersApp
{ 
    public class TodoItem
    {
        public TodoItem()
        {
        }
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public bool Done { get; set; }
    }
}
