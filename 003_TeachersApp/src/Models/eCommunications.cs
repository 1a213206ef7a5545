/*
 * Models school communications for local SQLite storage and for transfer. eCommunications extends
 * eCommunications_Trans, so one object carries a header plus one attachment's fields and can also
 * list further attachments in Attachments. eCommunicationsLocal flattens header and attachment
 * fields into a single table row keyed by comm_trans_id, while eCommunicationsNotif keeps one row
 * per communication_id. Categories, display types and summary views each have their own shape.
 */
using System;
using SQLite;
using System.Collections.Generic;
namespace TeachersApp.Models
{
    public partial class eCommunicationsLocal
    {
        /// <summary>
        /// Keyed by comm_trans_id, so the table holds one row per attachment, and header fields
        /// such as title and tdate repeat on every row of the same communication.
        /// </summary>
        [PrimaryKey]
        public int comm_trans_id { get; set; }
        public int communication_id { get; set; }
        public string content_type { get; set; }
        public int slno { get; set; }
        public string description { get; set; }
        public string content_url { get; set; }
        public string content_thumb_url { get; set; }
        public byte[] fileBytes { get; set; }
        public string fileName { get; set; }
        public string content_ext { get; set; }
        public string content_url_local { get; set; }
        public string content_thumb_url_local { get; set; }
        /// <summary>
        /// Download and read markers are strings, not bools, so a check against them has to match
        /// the exact text stored.
        /// </summary>
        public string isDownload { get; set; }
        public string isRead { get; set; }
        public string isReadUpload { get; set; }
        public int category_Id { get; set; }
        public int campusId { get; set; }
        public int emp_id { get; set; }
        public DateTime tdate { get; set; }
        public string title { get; set; }
        public string students { get; set; }
        public string result { get; set; }
    }

    public partial class eCommunicationsNotif
    {
        /// <summary>
        /// Keyed by communication_id, so the table keeps one notification row per communication
        /// however many students it reached.
        /// </summary>
        [PrimaryKey]
        public int communication_id { get; set; }

        public int category_Id { get; set; }
        public int student_Id { get; set; }
        public string message_Id { get; set; }
        public string remarks1 { get; set; }
        public string remarks2 { get; set; }
        public string remarks3 { get; set; }
    }
    public partial class eCommunications : eCommunications_Trans
    {
        /// <summary>
        /// Re-declares communication_id and hides the base class's property of the same name. The
        /// two hold separate values, and code that treats the object as eCommunications_Trans reads
        /// the base one.
        /// </summary>
        public int communication_id { get; set; }
        public int category_Id { get; set; }
        public int campusId { get; set; }
        public int emp_id { get; set; }
        public DateTime tdate { get; set; }
        public string title { get; set; }
        /// <summary>
        /// Each attachment is a full eCommunications_Trans, so it carries its own message and
        /// remark fields as well as content fields.
        /// </summary>
        public List<eCommunications_Trans> Attachments { get; set; }
        public string students { get; set; }
        public string result { get; set; }

        public bool IsVisible { get; set; }
    }

    public partial class eCommunications_Trans
    {
        /// <summary>
        /// comm_trans_id is the SQLite primary key when this type is stored as a table.
        /// </summary>
        [PrimaryKey]
        public int comm_trans_id { get; set; }
        public int communication_id { get; set; }
        public string content_type { get; set; }
        public int slno { get; set; }
        public string description { get; set; }
        public string content_url { get; set; }
        public string content_thumb_url { get; set; }
        public byte[] fileBytes { get; set; }
        public string fileName { get; set; }
        public string content_ext { get; set; }
        public string content_url_local { get; set; }
        public string content_thumb_url_local { get; set; }
        public string isDownload { get; set; }
        public string isRead { get; set; }
        public string isReadUpload { get; set; }

        public string message_Id { get; set; }
        public string remarks1 { get; set; }
        public string remarks2 { get; set; }
        public string remarks3 { get; set; }        
        public bool EnableButton { get; set; }
    }
    public partial class eCommunicationCategory
    {
        [PrimaryKey]
        public int category_Id { get; set; }
        public string category { get; set; }
        public string description { get; set; }
        public int type_Id { get; set; }
        /// <summary>
        /// UnRead is a string, so an unread count needs parsing before any arithmetic.
        /// </summary>
        public string UnRead { get; set; }
    }

    public partial class eCommunicationTypes
    {
        public int CategoryId { get; set; }
        public string CategoryImage { get; set; }
        public string CategoryOriginal { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string Arrow { get; set; }
        public int CategoryNo { get; set; }
    }
    public partial class eCommunicationView
    {
        public int communication_id { get; set; }
        public int category_Id { get; set; }
        public string category { get; set; }
        public DateTime tdate { get; set; }
        public string title { get; set; }
        public int campusId { get; set; }
        public string campus { get; set; }
        public int emp_id { get; set; }
        public string employee { get; set; }
        /// <summary>
        /// The NoofStudents, NoofSent, NoofRead and NoofUnRead counts are strings, not ints.
        /// </summary>
        public string NoofStudents { get; set; }
        public string NoofSent { get; set; }
        public string NoofRead { get; set; }
        public string NoofUnRead { get; set; }
        public string Course { get; set; }
    }
}
