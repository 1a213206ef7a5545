/*
 * Holds one video entry with name, path, caption, entry date, large path and a result string.
 */
using System;

namespace TeachersApp.Models
{
    public class VideoGallery
    {
        public string VideoName { get; set; }
        public string VideoPath { get; set; }
        public string PhotoCaption { get; set; }
        public DateTime EntryDate { get; set; }
        public string Path_Large { get; set; }
        public string result { get; set; }
    }
}
