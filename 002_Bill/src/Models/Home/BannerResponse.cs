/*
 * JSON shape of one home-screen banner, mapping the server's French field names onto English
 * properties.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Models.Home
{
    public class BannerResponse
    {
        [JsonProperty("UrlAction")]
        public string Url { get; set; }

        [JsonProperty("UrlImage")]
        public string UrlImage { get; set; }

        [JsonProperty("Libelle")]
        public string Libelle { get; set; }

        [JsonProperty("LancementUrlInterne")]
        public bool OpenInWebview { get; set; }

        /// <summary>
        /// DateFin may be absent or null. In either case EndDate stays null, meaning no end date
        /// was sent.
        /// </summary>
        [JsonProperty("DateFin", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { get; set; }
    }
}
