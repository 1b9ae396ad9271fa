/*
 * Body carrying only a point-of-sale id, serialized under the IdPdv key.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin
{
    using Bill.Business.Services.Http;

    public class MajMagasinPayload
    {
        [JsonProperty("IdPdv")]
        public string Id { get; set; }
    }
}
