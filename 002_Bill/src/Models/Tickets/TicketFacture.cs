/*
 * Holds an invoice number read from the Numero key.
 */
using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketFacture
    {
        [JsonProperty("Numero")]
        public string Id { get; set; }
    }
}
