/*
 * JSON body carrying a single string under the "NoVignette" key.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Jeux
{
    public class ScratchedCardPayload
    {
        [JsonProperty("NoVignette")]
        public string NumberId { get; set; }
    }
}
