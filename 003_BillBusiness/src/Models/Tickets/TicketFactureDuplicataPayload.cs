using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Modele pour la demande d'une facture (duplicata)
    /// </summary>
    public class TicketFactureDuplicataPayload
    {
        /// <summary>
        /// numéro de la facture
        /// </summary>
        [JsonProperty("NumeroFacture")]
        public string IdFacture { get; set; }

        /// <summary>
        /// numéro du magasin
        /// </summary>
        [JsonProperty("NumeroMagasin")]
        public string IdMagasin { get; set; }
    }
}
