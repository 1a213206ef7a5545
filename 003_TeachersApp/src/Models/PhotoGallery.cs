/*
 * Holds one gallery photo record: caption, large and small paths, serial number, org and campus
 * ids, entry date, up to five file payloads with names, and a result string.
 */
using System;

namespace TeachersApp.Models
{
    public class PhotoGallery
    {
        public int PhotoTypeId { get; set; }
        public string PhotoCaption { get; set; }
        public string Path_Large { get; set; }
        public string Path_Small { get; set; }
        public int SlNo { get; set; }
        public int OrgId { get; set; }
        public int CampusId { get; set; }
        public DateTime EntryDate { get; set; }
        /// <summary>
        /// The five byte arrays pair by suffix with FileName through FileName5; the first of each
        /// has no number, so filedata goes with FileName.
        /// </summary>
        public byte[] filedata { get; set; }
        public byte[] filedata2 { get; set; }
        public byte[] filedata3 { get; set; }
        public byte[] filedata4 { get; set; }
        public byte[] filedata5 { get; set; }
        public string FileName { get; set; }
        public string FileName2 { get; set; }
        public string FileName3 { get; set; }
        public string FileName4 { get; set; }
        public string FileName5 { get; set; }
        public string result { get; set; }
    }
}
