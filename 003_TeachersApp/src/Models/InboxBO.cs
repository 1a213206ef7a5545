/*
 * Describes an inbox message with its sent date, title, description, a bool status and a separate
 * status icon string. It also holds a list of attachments, where AttachmentBO pairs each
 * attachment's title with its attachment string. Ids and dates are strings.
 */
using System.Collections.Generic;

namespace TeachersApp.Models
{
   public class InboxBO
    {
      public string Id { get; set; }
      public string SentDate { get; set; }
      public string Title { get; set; }
      public string Description { get; set; }
      public string Attachment { get; set; }
      public bool Status { get; set; }
      public string StatusIcon { get; set; }

      public string Trans_Type { get; set; }
      public string Category_Id { get; set; }
      public List<AttachmentBO> Attachments { get; set; }

    }
    public class AttachmentBO
    {
        public string Title { get; set; }
        public string Attachment { get; set; }
    }
}
