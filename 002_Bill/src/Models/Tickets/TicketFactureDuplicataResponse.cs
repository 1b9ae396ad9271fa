/*
 * Carries the invoice as a string under the Facture key, in the property named FactureBase64.
 */
using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class TicketFactureDuplicataResponse : GenericResponse
    {
        [JsonProperty("Facture")]
        public string FactureBase64 { get; set; }
    }
}
