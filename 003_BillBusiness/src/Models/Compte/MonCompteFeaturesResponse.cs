/*
 * Deserialized response adding two boolean feature flags, read from "PriseRdv" and "SAV", to the
 * GenericResponse fields.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Compte
{
    public class MonCompteFeaturesResponse:GenericResponse
    {
        [JsonProperty("PriseRdv")]
        public bool IsPriseRendezVousAvailable { get; set; }

        [JsonProperty("SAV")]
        public bool IsSAVAvailable { get; set; }
    }
}
