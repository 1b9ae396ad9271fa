/*
 * Token reply that extends GenericResponse with the memo token and the memo site's base URL, read
 * from UrlSiteMemo.
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    using Bill.Business.Services.Http;

    public class MemoToken : GenericResponse
    {
        [JsonProperty("Token")]
        public string Token { get; set; }

        [JsonProperty("UrlSiteMemo")]
        public string BaseUrl { get; set; }
    }
}
