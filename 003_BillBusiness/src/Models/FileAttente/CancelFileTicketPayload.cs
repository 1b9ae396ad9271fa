/*
 * Request body naming one ticket to cancel, sent under the JSON key IdTicket.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.FileAttente
{
    public class CancelFileTicketPayload
    {
        [JsonProperty("IdTicket")]
        public string IdTicket { get; set; }
    }
}
