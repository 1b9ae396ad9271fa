/*
 * Maps the server's JSON settings for remote selling: a flag for showing external links and one
 * generic home URL.
 */
using Newtonsoft.Json;

namespace Bill.Models.Prospectus
{
    public class VenteDistanceConfiguration
    {
        [JsonProperty("AFFICHER_LIENS_EXTERNE")]
        public bool IsActive { get; set; }

        [JsonProperty("URL_HOME_PROSPECTUS_EXTERNE")]
        public string VenteDistanceGenericUrl { get; set; }
    }
}
