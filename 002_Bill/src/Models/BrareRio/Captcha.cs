/*
 * Holds the single url value deserialized from a captcha response.
 */
using Newtonsoft.Json;

namespace Bill.Models.BrareRio
{
    public class Captcha
    {
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
