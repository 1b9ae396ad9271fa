/*
 * Reads Dates as a map from string keys to string lists; neither keys nor values are parsed as
 * dates.
 */
using System.Collections.Generic;

using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class ListDateTicketResponse : GenericResponse
    {
        [JsonProperty("Dates")]
        public Dictionary<string, List<string>> ListDate { get; set; }
    }
}
