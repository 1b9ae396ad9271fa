/*
 * Deserialization target for a store search: GenericResponse fields plus the Magasins list.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Magasin
{
    public class MagasinSearchResultResponse : GenericResponse
    {
        [JsonProperty("Magasins")]
        public List<MagasinSearchResponse> MagasinList { get; set; }
    }
}
