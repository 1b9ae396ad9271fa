/*
 * One ticket line offered for invoicing, read from and sent back as JSON.
 */
using Newtonsoft.Json;

namespace Bill.Models.Tickets
{
    public class ArticleFacture
    {
        [JsonProperty("Code")]
        public string ItemCode { get; set; }

        [JsonProperty("Designation")]
        public string ItemText { get; set; }

        /// <summary>
        /// Prices stay strings as received; only the quantity is numeric, held as a double so a
        /// value such as 1.5 fits.
        /// </summary>
        [JsonProperty("Prix")]
        public string ItemPrice { get; set; }

        [JsonProperty("Montant")]
        public string TotalPrice { get; set; }

        [JsonProperty("Quantite")]
        public double ItemQuantity { get; set; }

        [JsonProperty("EstFacturable")]
        public bool IsFacturable { get; set; }
    }
}
