/*
 * Deserialized banner entry holding an action link, an image link, a label, an in-app-open flag
 * and an optional end date.
 */
using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Banners
{
    public class BannerResponse
    {
        [JsonProperty("UrlAction")]
        public string Url { get; set; }

        [JsonProperty("UrlImage")]
        public string UrlImage { get; set; }

        [JsonProperty("Libelle")]
        public string Libelle { get; set; }

        //if false : launch external browser
        [JsonProperty("LancementUrlInterne")]
        public bool OpenInWebview { get; set; }

        /// <summary>
        /// A null DateFin is skipped and leaves EndDate null, which is also what a missing key
        /// gives.
        /// </summary>
        [JsonProperty("DateFin", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { get; set; }
    }
}
