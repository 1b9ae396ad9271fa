using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Represente une facture liéé à un ticket
    /// </summary>
    public class TicketFacture
    {
        /// <summary>
        /// Identifiant de la facture
        /// </summary>
        [JsonProperty("Numero")]
        public string Id { get; set; }
    }
}
