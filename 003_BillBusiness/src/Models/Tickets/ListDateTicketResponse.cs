/*
 * Extends GenericResponse with a JSON Dates map from string keys to lists of strings.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bill.Business.Models.Tickets
{
    public class ListDateTicketResponse : GenericResponse
    {
        [JsonProperty("Dates")]
        public Dictionary<string, List<string>>ListDate { get; set; }
    }
}
