/*
 * Request body asking for a ticket in the queue IdFile, with a boolean sent as GEOLOC.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.FileAttente
{
    public class ReserveTicketPayload : GenericPayload
    {
        [JsonProperty("ID_FILE")]
        public string IdFile { get; set; }

        [JsonProperty("GEOLOC")]
        public bool IsInMagasinArea { get; set; }
    }
}
