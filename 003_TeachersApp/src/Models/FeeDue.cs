/*
 * Extends FeeDuesBO with FeeParticulars, which reads and writes the inherited FeeParticular.
 */
namespace TeachersApp.Models
{
    public class FeeDue : FeeDuesBO
    {
        public string FeeParticulars
        {
            get { return FeeParticular; }
            set { FeeParticular = value; }
        }
    }
}
