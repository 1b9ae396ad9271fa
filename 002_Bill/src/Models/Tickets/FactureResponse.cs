/*
 * Reports through TicketFacture whether the invoice request produced an invoice.
 */
using Bill.Business.Services.Http;

using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class FactureResponse : GenericResponse
    {
        [JsonProperty("TicketFacture")]
        public bool FactureIsGenerated { get; set; }
    }
}
