/*
 * Carries a leave period, given as from and to dates, and its reason, each bound by
 * Newtonsoft.Json to the same-named JSON key.
 */
using Newtonsoft.Json;
using System;

namespace TeachersApp
{
    public class StaffApprovedLeaves
    {
        [JsonProperty("FromDate")]
        public DateTime FromDate { get; set; }
        [JsonProperty("ToDate")]
        public DateTime ToDate { get; set; }
        [JsonProperty("Reason")]
        public string Reason { get; set; }
    }
}
