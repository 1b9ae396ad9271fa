/*
 * Store search reply that extends GenericResponse. The PointsDeVente array becomes MagasinList,
 * which stays null when the key is absent.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Magasin
{
    using Bill.Business.Services.Http;

    public class MagasinSearchResultResponse : GenericResponse
    {
        [JsonProperty("PointsDeVente")]
        public List<MagasinSearchResponse> MagasinList { get; set; }
    }
}
