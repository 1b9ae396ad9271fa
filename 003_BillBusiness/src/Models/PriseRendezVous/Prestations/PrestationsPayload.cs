/*
 * Carries the concept id and the service-category id sent to ask for the services in that
 * category.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.Prestations
{
    public class PrestationsPayload
    {
        [JsonProperty("idConcept")] public string IdConcept { get; set; }

        [JsonProperty("idCategoriePrestation")]
        public string IdCategoriePrestation { get; set; }
    }
}
