/*
 * Reply to a memo synchronization, with the status under objCR, the memo identifier and its server
 * modification date, and the memo contents with its expressions.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class MemoSyncResult
    {
        [JsonProperty("objCR")]
        public MemoRequestStatus Status { get; set; }

        [JsonProperty("objIdMemo")]
        public ObjIdMemo Id { get; set; }

        [JsonProperty("objMemo")]
        public ObjMemo Memo { get; set; }
    }
}
