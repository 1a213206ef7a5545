/*
 * Holds one branch's code, name, place, state and curriculum as a row keyed by BranchId in the
 * local SQLite store.
 */
namespace TeachersApp.Models
{
    public  class BranchBO
    {
        [SQLite.PrimaryKeyAttribute()]
        public int BranchId { get; set; }
        public string BranchCode { get; set; }
        public string BranchName { get; set; }
        public string BranchPlace { get; set; }
        public string BranchState { get; set; }
        public string Curriculum { get; set; }

    }
}
