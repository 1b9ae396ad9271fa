/*
 * Request body naming one Weko draw by its integer IdTirage to fetch details.
 */
using Newtonsoft.Json;

using Bill.Business.Services.Http;

namespace Bill.Business.Models.Jeux
{
    public class WekoHistoryDetailPayload
    {
        [JsonProperty("IdTirage")]
        public int IdTirage { get; set; }
    }
}
