/*
 * Request body describing a scanned code with its type, add-on and consultation origin, each
 * serialized under its JSON key.
 */
using Bill.Business.Models.InfoProduit;
using Newtonsoft.Json;

namespace Bill.Business.Models.Scan
{
    public class ScanPayload
    {
        [JsonProperty("Code")]
        public string Code { get; set; }

        [JsonProperty("Type")]
        public string Type { get; set; }

        [JsonProperty("AddOn")]
        public string Addon { get; set; }

        [JsonProperty("OrigineConsultation")]
        public InfoProduitTagOrigin Origin { get; set;}

    }
}
