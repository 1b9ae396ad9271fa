/*
 * Product image entry; TypeImage 0 marks a product photo and 1 a pastille in InfoProduitBase.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.InfoProduit
{
    public class ProductImage
    {
        [JsonProperty("UrlProduit")]
        public string Url { get; set; }

        [JsonProperty("TypeImage")]
        public int TypeImage { get; set; }
    }
}
