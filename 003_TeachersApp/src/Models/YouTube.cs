/*
 * Builds YouTube watch URIs from video ids and reads a channel's live page for the first watch id
 * in it. GetVideoUriAsync does no network work and completes at once, while GetChannelUriAsync
 * downloads a page and blocks until it arrives.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TeachersApp.Models
{
    public static class YouTube
    {
        /// <summary>
        /// The video id is appended straight after this prefix without escaping.
        /// </summary>
        const string WatchAddress = "https://www.youtube.com/watch?v=";

        /// <summary>
        /// A null or empty id yields a YouTubeUri whose Uri stays null; the task comes back already
        /// complete through Task.FromResult.
        /// </summary>
        public static Task<YouTubeUri> GetVideoUriAsync(string youTubeId, YouTubeQuality minQuality, YouTubeQuality maxQuality)
        {
            var result = new YouTubeUri();
            if (!string.IsNullOrEmpty(youTubeId))
            {
                result.Uri = new Uri(WatchAddress + youTubeId);
            }
            return Task.FromResult(result);
        }

        public static string GetChannelUriAsync(string channelUrl)
        {
            using (var client = new HttpClient())
            {
                // Trailing slashes are trimmed before "/live" is added, so "channel/abc/" becomes
                // "channel/abc/live"; GetResult blocks the calling thread until the page text
                // arrives.
                var page = client.GetStringAsync(channelUrl.TrimEnd('/') + "/live").GetAwaiter().GetResult();
                // Takes the first "watch?v=" followed by exactly eleven id characters and returns
                // those characters, or an empty string when none appear.
                var match = Regex.Match(page, @"watch\?v=([A-Za-z0-9_-]{11})");
                return match.Success ? match.Groups[1].Value : "";
            }
        }
    }
}
