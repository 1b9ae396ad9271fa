using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Response model containing the result of a facturation request
    /// </summary>
    public class FactureResponse : GenericResponse
    {
        /// <summary>
        /// The facture is created or not
        /// </summary>
        [JsonProperty("TicketFacture")]
        public bool FactureIsGenerated { get; set; }
    }
}
