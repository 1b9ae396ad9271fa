/*
 * Reads only the ids of the activable offers, from the BonsAActiver list, without their details.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Avantages
{
    public class IdsAvantageActivableResponse : GenericResponse
    {
        [JsonProperty("BonsAActiver")]
        public List<string> IdsAvantagesActivableList { get; set; }
    }
}
