/*
 * Reads whether external links are shown and the generic URL they start from.
 */
using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Prospectus
{
    public class VenteDistanceConfigurationResponse : GenericResponse
    {
        /// <summary>
        /// False when AfficherLiensExterne is absent.
        /// </summary>
        [JsonProperty("AfficherLiensExterne")]
        public bool IsActive { get; set; }

        [JsonProperty("UrlHomeProspectusExterne")]
        public string VenteDistanceGenericUrl { get; set; }
    }
}
