/*
 * Maps the list of services offered for a category. Each Prestation holds an id, a title, a
 * description, and a duration and price kept as strings exactly as the server formats them, so
 * nothing here parses or checks them.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.Prestations
{
    public class PrestationsResponse : GenericResponse
    {
        [JsonProperty("ListePrestation")]
        public List<Prestation> PrestationList { get; set; }
    }

    public class Prestation : GenericResponse
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Libelle")]
        public string Title { get; set; }

        [JsonProperty("Duree")]
        public string Duration { get; set; }
        
        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("Prix")]
        public string Price { get; set; }
    }
}
