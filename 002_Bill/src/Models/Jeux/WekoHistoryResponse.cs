/*
 * Deserialization target for the Weko draw history: GenericResponse fields plus the
 * WekoHistoriqueTirage list.
 */
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistoryResponse : GenericResponse
    {
        [JsonProperty("WekoHistoriqueTirage")]
        public List<WekoGameHistory> GameHistoryList { get; set; }
    }
}
