/*
 * Deserialization target for the scratch game list: GenericResponse fields plus the JeuGrattages
 * array.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class ScratchingResponse : GenericResponse
    {
        [JsonProperty("JeuGrattages")]
        public List<ScratchingGameResponse> ScratchingGameList { get; set; }
    }
}
