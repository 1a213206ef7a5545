/*
 * Carries one news entry (subject, date and description), each bound by Newtonsoft.Json to the
 * same-named JSON key.
 */
using Newtonsoft.Json;
using System;

namespace TeachersApp
{
    public class StaffNews
    {
        [JsonProperty("NewsSubject")]
        public string NewsSubject { get; set; }
        [JsonProperty("Date")]
        public DateTime Date { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
    }
}
