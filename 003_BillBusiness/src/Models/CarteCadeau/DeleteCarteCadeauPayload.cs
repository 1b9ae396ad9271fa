/*
 * Request body naming one card by its number under the key "NoCarte".
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.CarteCadeau
{
    public class DeleteCarteCadeauPayload
    {
        [JsonProperty("NoCarte")]
        public string BarcodeNumber { get; set; }
    }
}
