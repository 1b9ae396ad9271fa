/*
 * Identifies a memo on the server by its external id together with the server's last modification
 * date, both kept as strings.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class ObjIdMemo
    {
        [JsonProperty("tIdMemoExt")]
        public string IdExt { get; set; }

        [JsonProperty("dModifSrv")]
        public string DateModifServer { get; set; }
    }
}
