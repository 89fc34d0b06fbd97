/*
 * Holds settings deserialized by Newtonsoft.Json, with each JsonProperty attribute binding a
 * snake_case JSON key to a PascalCase property. The fields cover branding, phone, pharmacy, list,
 * campaign and plan-viewing options.
 */
using System.Collections.Generic;

namespace calrorix.Models
{
    public class Configuration
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "retailer_logo_id")]
        public string RetailerLogoId { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "primary_color")]
        public string PrimaryColor { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "secondary_color")]
        public string SecondaryColor { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "expert_phone_number")]
        public string ExpertPhoneNumber { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "pharmacy_retailer_id")]
        public string PharmacyRetailerId { get; set; }
        /// <summary>
        /// The property name differs from its JSON key, so a rename must keep the attribute value
        /// unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "five9_list_name")]
        public string FiveNineListName { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "campaign_id")]
        public string CampaignId { get; set; }
        /// <summary>
        /// Stays null if the key is absent from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "organization_names")]
        public List<string> OrganizationNames { get; set; }
        /// <summary>
        /// An absent key leaves this false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "view_plans")]
        public bool ViewPlans { get; set; }
    }
}
