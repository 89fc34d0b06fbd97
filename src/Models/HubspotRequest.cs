/*
 * A flat contact record whose JSON key names are fixed by JsonProperty attributes, so the C#
 * property names can change without changing the payload. Every value, including dates, flags and
 * coordinates, is carried as a string.
 */
using Newtonsoft.Json;

namespace calrorix.Models
{
    public class HubspotRequest
    {
        [JsonProperty(PropertyName = "firstname")]
        public string FirstName { get; set; }
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
        /// <summary>
        /// The date and time are two separate string fields. No format is enforced here.
        /// </summary>
        [JsonProperty(PropertyName = "five9_call_day")]
        public string ScheduledDate { get; set; }
        [JsonProperty(PropertyName = "five9_call_time")]
        public string ScheduledTime { get; set; }
        /// <summary>
        /// The short "ens_" keys for product, vendor, carrier, channel and brand are kept verbatim.
        /// Only the attribute decides the wire name.
        /// </summary>
        [JsonProperty(PropertyName = "ens_p")]
        public string Product { get; set; }
        [JsonProperty(PropertyName = "ens_v")]
        public string Vendor { get; set; }
        [JsonProperty(PropertyName = "ens_c")]
        public string Carrier { get; set; }
        [JsonProperty(PropertyName = "ens_ch")]
        public string Channel { get; set; }
        [JsonProperty(PropertyName = "plan_name")]
        public string PlanName { get; set; }
        [JsonProperty(PropertyName = "birth_year")]
        public string BirthYear { get; set; }
        [JsonProperty(PropertyName = "ens_b")]
        public string Brand { get; set; }
        /// <summary>
        /// The key here is kiosk_delay_five9_send_trigger, not a list-name key. The property name
        /// does not match the key it serializes to.
        /// </summary>
        [JsonProperty(PropertyName = "kiosk_delay_five9_send_trigger")]
        public string five9ListName { get; set; }
        /// <summary>
        /// These choice flags are strings rather than booleans, so their values are whatever text
        /// callers assign.
        /// </summary>
        [JsonProperty(PropertyName = "search_for_plans")]
        public string SearchForPlans { get; set; }
        [JsonProperty(PropertyName = "speak_with_expert")]
        public string SpeakWithExpert { get; set; }
        [JsonProperty(PropertyName = "request_info")]
        public string RequestInfo { get; set; }
        /// <summary>
        /// Coordinates are strings, so no numeric range checks apply.
        /// </summary>
        [JsonProperty(PropertyName = "latitude")]
        public string Latitude { get; set; }
        [JsonProperty(PropertyName = "longitude")]
        public string Longitude { get; set; }
        [JsonProperty(PropertyName = "zip")]
        public string ZipCode { get; set; }
    }
}
