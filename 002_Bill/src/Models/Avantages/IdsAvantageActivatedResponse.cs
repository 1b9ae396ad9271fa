/*
 * Reads only the ids of the active offers, from BonsActifs, the same key AvantagesInfoResponse
 * reads full offers from.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Avantages
{
    public class IdsAvantageActivatedResponse : GenericResponse
    {
        [JsonProperty("BonsActifs")]
        public List<string> IdsAvantagesActivatedList { get; set; }
    }
}
