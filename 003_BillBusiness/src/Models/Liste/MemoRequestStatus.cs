/*
 * Status block of a memo server reply, with its result code read from eEtat.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class MemoRequestStatus
    {
        [JsonProperty("eEtat")]
        public int Code { get; set; }
    }
}
