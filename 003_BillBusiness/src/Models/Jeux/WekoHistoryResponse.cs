/*
 * Response wrapping the list of past Weko draws mapped from WekoHistoriqueTirage.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using Bill.Business.Services.Http;

namespace Bill.Business.Models.Jeux
{
    public class WekoHistoryResponse : GenericResponse
    {
        [JsonProperty("WekoHistoriqueTirage")]
        public List<WekoGameHistory> GameHistoryList { get; set; }
    }
}
