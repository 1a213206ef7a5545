/*
 * Names a template, term and exam and carries the numeric id of each, one name and id pair per
 * level.
 */
namespace TeachersApp.Models
{
   public class MarksBO
    {
        public string TemplateName { get; set; }
        public string TermName { get; set; }
        public string ExamName { get; set; }
        public int TemplateId { get; set; }
        public int TermId { get; set; }
        public int ExamId { get; set; }
    }
}
