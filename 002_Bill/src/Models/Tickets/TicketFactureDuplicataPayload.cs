/*
 * Identifies the invoice duplicate to fetch by invoice number and store number.
 */
using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketFactureDuplicataPayload
    {
        [JsonProperty("NumeroFacture")]
        public string IdFacture { get; set; }

        [JsonProperty("NumeroMagasin")]
        public string IdMagasin { get; set; }
    }
}
