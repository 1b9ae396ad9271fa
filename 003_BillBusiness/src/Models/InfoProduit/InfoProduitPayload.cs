/*
 * Request body asking for one product by numeric id. It also sends an integer that encodes where
 * the user opened the product.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitPayload
    {
        [JsonProperty("IdProduit")]
        public long ProductId { get; set; }

        [JsonProperty("OrigineConsultation")]
        public int Origin { get; set; }
    }
}
