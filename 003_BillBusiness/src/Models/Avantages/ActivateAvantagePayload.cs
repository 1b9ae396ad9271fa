/*
 * JSON request body carrying a single Id value, serialized under the key "Id".
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Avantages
{
    public class ActivateAvantagePayload
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
    }
}
