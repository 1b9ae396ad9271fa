using Newtonsoft.Json;

namespace Bill.Business.Models.Tickets
{
    /// <summary>
    /// Represente un article d'un ticket (pour la facturation)
    /// </summary>
    public class ArticleFacture
    {
        /// <summary>
        /// Code de l'article
        /// </summary>
        [JsonProperty("Code")]
        public string ItemCode { get; set; }

        /// <summary>
        /// Designation de l'article
        /// </summary>
        [JsonProperty("Designation")]
        public string ItemText { get; set; }

        /// <summary>
        /// Prix de l'article
        /// </summary>
        [JsonProperty("Prix")]
        public string ItemPrice { get; set; }

        /// <summary>
        /// Prix total de l'article (prix * quantité)
        /// </summary>
        [JsonProperty("Montant")]
        public string TotalPrice { get; set; }

        /// <summary>
        /// Quantité de l'article
        /// </summary>
        [JsonProperty("Quantite")]
        public double ItemQuantity { get; set; }
        
        /// <summary>
        /// Marks whether this line may be put on an invoice; lines read with false should not be
        /// sent in a facture request.
        /// </summary>
        [JsonProperty("EstFacturable")]
        public bool IsFacturable { get; set; }
    }
}
