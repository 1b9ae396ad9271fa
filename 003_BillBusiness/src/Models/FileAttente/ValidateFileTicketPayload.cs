/*
 * Request body naming one ticket by its identifier under the key "IdTicket".
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.FileAttente
{
    public class ValidateFileTicketPayload
    {
        [JsonProperty("IdTicket")]
        public string IdTicket { get; set; }
    }
}
