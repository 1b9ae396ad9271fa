/*
 * Request body asking for one draw's detail by ID_TIRAGE, the key the history models read.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.Jeux
{
    public class WekoHistoryDetailPayload : GenericPayload
    {
        #region Properties

        [JsonProperty(PropertyName = "ID_TIRAGE")]
        public int Id { get; set; }

        #endregion
    }
}
