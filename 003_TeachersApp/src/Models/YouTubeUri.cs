/*
 * Wraps one Uri, which GetVideoUriAsync leaves null for an empty id.
 */
using System;

namespace TeachersApp.Models
{
    public class YouTubeUri
    {
        public Uri Uri { get; set; }
    }
}
