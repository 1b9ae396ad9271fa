/*
 * Video section of a product response, with an optional summary, a playable flag and an excerpt
 * URL.
 */
using Newtonsoft.Json;
using System;

namespace Bill.Business.Models.InfoProduit
{
    public class InfoProduitVideoContent
    {
        [JsonProperty("Resume")]
        public string Resume { get; set; }

        /// <summary>
        /// False for null or empty text, but true for whitespace-only text.
        /// </summary>
        [JsonIgnore]
        public bool HasResume => !String.IsNullOrEmpty(Resume);

        [JsonProperty("AvecExtrait")]
        public bool IsPLayable { get; set; }

        [JsonProperty("UrlExtrait")]
        public string Url { get; set; }
    }
}
