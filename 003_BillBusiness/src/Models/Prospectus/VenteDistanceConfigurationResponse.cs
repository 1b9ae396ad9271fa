/*
 * Settings response holding a flag read from AfficherLiensExterne and an external prospectus home
 * URL, on top of the GenericResponse fields.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Prospectus
{
    public class VenteDistanceConfigurationResponse : GenericResponse
    {
        [JsonProperty("AfficherLiensExterne")]
        public bool IsActive { get; set; }

        [JsonProperty("UrlHomeProspectusExterne")]
        public string VenteDistanceGenericUrl { get; set; }
    }
}
