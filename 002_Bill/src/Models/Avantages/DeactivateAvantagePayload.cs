/*
 * Body for deactivating an offer, written as a JSON object with one Id key.
 */
using Newtonsoft.Json;

namespace Bill.Models.Avantages
{
    public class DeactivateAvantagePayload
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
    }
}
