/*
 * Request body that names a product by ID_PRODUIT and gives the consultation origin under
 * ORIGINE_CONSULTATION, on top of GenericPayload.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using Bill.Business.Models.InfoProduit;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "ID_PRODUIT")]
        public long ProductId { get; set; }

        [JsonProperty(PropertyName = "ORIGINE_CONSULTATION")]
        public InfoProduitTagOrigin Origin { get; set; }
    }
}
