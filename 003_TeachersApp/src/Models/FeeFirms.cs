/*
 * Describes a fee firm by id, name, caption and logo string, with an organisation id held as a
 * 16-bit integer.
 */
using System;

namespace TeachersApp.Models
{
     public class FeeFirms
    {
       public int Id { get; set; }
        public string FirmName { get; set; }
        public string FirmCaption { get; set; }
        public Int16 OrgId { get; set; }
        public string Logo { get; set; }


    }
}
