/*
 * Request body naming, by id, the queue ticket to cancel.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.FileAttente
{
    public class CancelFileTicketPayload : GenericPayload
    {
        [JsonProperty("ID_TICKET")]
        public string IdTicket { get; set; }
    }
}
