using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Infomations personnelles du client pour la demande de facturation
    /// </summary>
    public class RequestFactureAccountData
    {
        /// <summary>
        /// Nom du client
        /// </summary>
        [JsonProperty("Nom")]
        public string Name { get; set; }

        /// <summary>
        /// Adresse du client
        /// </summary>
        [JsonProperty("Adresse")]
        public string Address { get; set; }

        /// <summary>
        /// Code postal de la ville du client
        /// </summary>
        [JsonProperty("CodePostal")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Nom de la ville du client
        /// </summary>
        [JsonProperty("Commune")]
        public string City { get; set; }

        /// <summary>
        /// E-mail du client
        /// </summary>
        [JsonProperty("Mail")]
        public string Email { get; set; }
    }
}
