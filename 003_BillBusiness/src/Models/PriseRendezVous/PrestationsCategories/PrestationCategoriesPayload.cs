/*
 * Carries the concept id sent to ask for its service categories.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.PrestationsCategories
{
    public class PrestationCategoriesPayload
    {
        [JsonProperty("idConcept")] public string IdConcept { get; set; }
    }
}
