/*
 * Video content details: summary text, whether an excerpt can play, and its URL; HasResume is
 * computed, not serialized.
 */
using Newtonsoft.Json;

namespace Bill.Models.InfoProduit
{
    public class InfoProduitVideoContent
    {
        [JsonProperty("RESUME")]
        public string Resume { get; set; }

        [JsonIgnore]
        public bool HasResume => !string.IsNullOrEmpty(Resume);

        [JsonProperty("AVEC_EXTRAIT")]
        public bool IsPLayable { get; set; }
        
        [JsonProperty("URL_EXTRAIT")]
        public string Url { get; set; }
    }
}
