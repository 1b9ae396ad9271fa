/*
 * Request body naming a scratch card by the NO_VIGNETTE key that ScratchingCard also reads.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class ScratchedCardPayload: GenericPayload
    {
        [JsonProperty(PropertyName="NO_VIGNETTE")]
        public string NumberId { get; set; }
    }
}
