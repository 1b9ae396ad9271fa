/*
 * Request body with the two identifiers sent to cancel a rendezvous, serialized under the JSON
 * names shown.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous
{
    public class CancelRendezVousPayload
    {
        [JsonProperty("idPrestataire")]
        public string IdPrestataire { get; set; }

        [JsonProperty("idRendezVous")]
        public string IdRendezVous { get; set; }
    }
}
