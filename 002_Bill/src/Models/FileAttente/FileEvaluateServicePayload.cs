/*
 * Request body for rating a service: a free-text comment sent as AVIS and an integer note.
 */
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Models.FileAttente
{
    public class FileEvaluateServicePayload : GenericPayload
    {
        [JsonProperty("AVIS")]
        public string Comment { get; set; }

        [JsonProperty("NOTE")]
        public int Note { get; set; }
    }
}
