/*
 * Holds one link, mapped to the lowercase JSON key "url".
 */
using Newtonsoft.Json;

namespace Bill.Business.Models.BrareRio
{
    public class Captcha
    {
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
