/*
 * Defines the scan request body and its reply. ScanPayload adds the scanned code, its type, an
 * add-on and the consultation origin to the common payload, and ScanDataResponse returns a type
 * string with an untyped object.
 */
using Newtonsoft.Json;
using Bill.Business.Services.Http;

namespace Bill.Models.Scan
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ScanDataResponse
    {
        [JsonProperty(PropertyName = "TYPE")]
        public string Type { get; set; }

        /// <summary>
        /// Declared as object, so its concrete shape has to be worked out by the caller, going by
        /// Type.
        /// </summary>
        [JsonProperty(PropertyName = "OBJET")]
        public object Value { get; set; }
    }

    public class ScanPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "CODE")] public string Code { get; set; }

        [JsonProperty(PropertyName = "TYPE")] public string Type { get; set; }

        [JsonProperty(PropertyName = "ADD_ON")]
        public string Addon { get; set; }

        [JsonProperty(PropertyName = "ORIGINE_CONSULTATION")]
        public Business.Models.InfoProduit.InfoProduitTagOrigin Origin { get; set; }
    }
}
