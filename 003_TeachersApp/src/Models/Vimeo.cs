/*
 * Holds one video's metadata: title, description, URL, upload time, uploader details, image URLs,
 * counts and frame size. Thumbnails come in three sizes and uploader portraits in four, each in a
 * separate string.
 */
using System;

namespace TeachersApp.Models
{
   public class Vimeo
    {
        public int id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        public DateTime upload_date { get; set; }
        public string thumbnail_small { get; set; }
        public string thumbnail_medium { get; set; }
        public string thumbnail_large { get; set; }
        public string user_id { get; set; }
        public string user_name { get; set; }
        public string user_url { get; set; }
        public string user_portrait_small { get; set; }
        public string user_portrait_medium { get; set; }
        public string user_portrait_large { get; set; }
        public string user_portrait_huge { get; set; }
        /// <summary>
        /// Counts, duration, width and height are ints, so they read 0 when no value was set.
        /// </summary>
        public int stats_number_of_likes { get; set; }
        public int stats_number_of_plays { get; set; }
        public int stats_number_of_comments { get; set; }
        public int duration { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        /// <summary>
        /// tags is a single string rather than a list.
        /// </summary>
        public string tags { get; set; }
        public string embed_privacy { get; set; }
    }
}
