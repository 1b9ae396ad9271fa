using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Réponse à une demande de duplicata de facture
    /// </summary>
    public class TicketFactureDuplicataResponse : GenericResponse
    {
        /// <summary>
        /// la facture en base64
        /// </summary>
        [JsonProperty("Facture")]
        public string FactureBase64 { get; set; }
    }
}
