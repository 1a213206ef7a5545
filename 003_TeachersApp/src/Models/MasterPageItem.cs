/*
 * Extends eMasterPageMenuItem with IconSource, which reads and writes the inherited Icon.
 */
namespace TeachersApp.Models
{
    public class MasterPageItem : eMasterPageMenuItem
    {
        public string IconSource
        {
            get { return Icon; }
            set { Icon = value; }
        }
    }
}
